/*
 * Opens a fresh Skype connection on each call: subscribes the status handlers, starts the client
 * when needed, marks that start in pendingSilentModeStartup, then attaches.
 */
using SKYPE4COMLib;

namespace SyncMood
{
    public partial class SkypeHelper
    {
        /// <summary>
        /// open Skype connection, starting the client when it is not running
        /// </summary>
        public void InitSkypeConnection()
        {
            skype = new Skype();
            skype.AttachmentStatus += AttachmentStatusEvent;
            skype.UserStatus += Skype_UserStatus;
            skype.ConnectionStatus += ConnectionStatusEvent;

            if (!skype.Client.IsRunning)
            {
                log.Debug("Skype client is not running, starting it");
                skype.Client.Start(true, true);
                pendingSilentModeStartup = true;
            }

            // Protocol 5, blocking until attached.
            skype.Attach(5, true);
        }
    }
}
