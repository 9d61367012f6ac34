// Stand-in for SKYPE4COMLib, the COM library of the Skype desktop client, which these machines
// lack. It holds only the members SyncMood's SkypeHelper calls. The signed-in user's mood text is
// kept in a plain text file: the path in the SKYPE_STUB_MOOD_FILE environment variable, or
// skype-stub-mood.txt in the temp folder, so it lasts from one connection to the next.
using System;
using System.IO;

namespace SKYPE4COMLib
{
    public enum TAttachmentStatus
    {
        apiAttachSuccess,
        apiAttachNotAvailable,
        apiAttachAvailable
    }

    public enum TUserStatus
    {
        cusLoggedOut
    }

    public enum TConnectionStatus
    {
    }

    public class Skype
    {
        private bool attached;

        public Skype()
        {
            Client = new Client();
            CurrentUserProfile = new Profile();
        }

        public event Action<TAttachmentStatus> AttachmentStatus;

        // This stand-in has no network connection or account whose status could change, so it
        // never raises these two.
#pragma warning disable 67
        public event Action<TUserStatus> UserStatus;

        public event Action<TConnectionStatus> ConnectionStatus;
#pragma warning restore 67

        public Client Client { get; private set; }

        public Profile CurrentUserProfile { get; private set; }

        public bool SilentMode { get; set; }

        /// <summary>
        /// Attaches to the running client and reports apiAttachSuccess once; attaching again while
        /// attached changes nothing.
        /// </summary>
        public void Attach(int protocol, bool wait)
        {
            if (!Client.IsRunning)
            {
                throw new InvalidOperationException("Skype client is not running");
            }

            if (attached)
            {
                return;
            }

            attached = true;
            var handler = AttachmentStatus;
            if (handler != null)
            {
                handler(TAttachmentStatus.apiAttachSuccess);
            }
        }
    }

    /// <summary>
    /// The client counts as running once this process has started it.
    /// </summary>
    public class Client
    {
        private static bool running;

        public bool IsRunning
        {
            get { return running; }
        }

        public void Start(bool minimized, bool nosplash)
        {
            running = true;
        }
    }

    public class Profile
    {
        public string MoodText
        {
            get
            {
                var file = MoodFile;
                return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            }
            set
            {
                File.WriteAllText(MoodFile, value);
            }
        }

        private static string MoodFile
        {
            get
            {
                var file = Environment.GetEnvironmentVariable("SKYPE_STUB_MOOD_FILE");
                return string.IsNullOrEmpty(file) ? Path.Combine(Path.GetTempPath(), "skype-stub-mood.txt") : file;
            }
        }
    }
}
