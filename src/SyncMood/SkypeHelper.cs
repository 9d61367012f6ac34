/*
 * Connects to the Skype client through the SKYPE4COMLib COM object and writes the user's mood
 * text. UpdateMoodIfNew reads the current mood from the profile and writes only when the text
 * differs ignoring case, which needs the skype field to hold a live object. The status handlers
 * log Skype events. The attachment handler re-attaches, and on the first successful attach it
 * applies a pending switch to silent mode. CloseSkypeConnection releases the COM object and clears
 * the field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using SKYPE4COMLib;

namespace SyncMood
{
    /// <summary>
    /// Helper class for skype operations
    /// </summary>
    public partial class SkypeHelper : ISkypeHelper
    {
        /// <summary>
        /// Maps text to Skype mood markup: each line-break form becomes &lt;br/&gt;, and each
        /// smiley, with or without a nose, becomes an SS element with a {0} format slot.
        /// </summary>
        private readonly Dictionary<string, string> emotions = new Dictionary<string, string>();
        /// <summary>
        /// InitSkypeConnection sets this flag when it starts the client itself; the first successful
        /// attach then switches the client to silent mode once and clears the flag.
        /// </summary>
        private bool pendingSilentModeStartup;

        /// <summary>
        /// skype object
        /// </summary>
        private Skype skype;

        /// <summary>
        /// Set on the first apiAttachSuccess; it limits the silent-mode step to that first attach
        /// and separates losing the client from never reaching it.
        /// </summary>
        private bool wasAttached;

        public SkypeHelper()
        {
            // Add throws on a repeated key, so every entry must stay distinct; "\r\n" is its own
            // key alongside the single "\n" and "\r".
            emotions.Add("\r\n", "<br/>");
            emotions.Add("\n", "<br/>");
            emotions.Add("\r", "<br/>");
            emotions.Add(":)", "<SS type=\"smile\">{0}</SS>");
            emotions.Add(":-)", "<SS type=\"smile\">{0}</SS>");
            emotions.Add(":(", "<SS type=\"sad\">{0}</SS>");
            emotions.Add(":-(", "<SS type=\"sad\">{0}</SS>");
            emotions.Add(";)", "<SS type=\"wink\">{0}</SS>");
            emotions.Add(";-)", "<SS type=\"wink\">{0}</SS>");
        }

        /// <summary>
        /// close Skype connection
        /// </summary>
        public void CloseSkypeConnection()
        {
            // ReleaseComObject throws on null, so this needs a connected object; afterwards the
            // field is null and UpdateMoodIfNew fails until a new object is assigned.
            Marshal.ReleaseComObject(skype);
            skype = null;
            GC.Collect();
        }

        /// <summary>
        /// Only logs; a cusLoggedOut status gets one extra debug line, but no other action is
        /// taken.
        /// </summary>
        private static void Skype_UserStatus(TUserStatus status)
        {
            log.DebugFormat("Skype user status: {0}", status);
            if (status == TUserStatus.cusLoggedOut)
            {
                log.Debug("Skype_UserStatus = cusLoggedOut, close or suspend");
            }
        }

        /// <summary>
        /// An available client is attached. A successful attach is confirmed again and, the first
        /// time, may switch Skype to silent mode. Losing the client after an attach is only logged.
        /// </summary>
        private void AttachmentStatusEvent(TAttachmentStatus status)
        {
            log.DebugFormat("AttachmentStatusEvent: {0}", status);
            if (status == TAttachmentStatus.apiAttachAvailable)
            {
                try
                {
                    // Returns on success; a failed attach is only logged, and wasAttached is left
                    // as it was.
                    skype.Attach(5, true);
                    return;
                }
                catch (Exception e)
                {
                    log.Debug("Exception in TAttachmentStatus.apiAttachAvailable", e);
                }
            }
            else if (status == TAttachmentStatus.apiAttachSuccess)
            {
                try
                {
                    log.Debug("AttachmentStatus.apiAttachSuccess, call Attach");
                    // Attach runs again even after success; a failure here is logged, and the
                    // first-attach bookkeeping below still runs.
                    skype.Attach(5, true);
                }
                catch (Exception e)
                {
                    log.Debug("Exception in TAttachmentStatus.apiAttachSuccess", e);
                }
                if (!wasAttached)
                {
                    log.Debug("WasAttached");
                    wasAttached = true;
                    if (pendingSilentModeStartup)
                    {
                        // Cleared before the attempt, so a failure while setting SilentMode is
                        // logged and not retried.
                        pendingSilentModeStartup = false;
                        try
                        {
                            // Read first, so the property is written only when silent mode is off.
                            if (!skype.SilentMode)
                            {
                                skype.SilentMode = true;
                            }
                        }
                        catch (Exception)
                        {
                            log.Debug("Exception in PendingSilentModeStartup");
                        }
                    }
                }
            }
            else if (status == TAttachmentStatus.apiAttachNotAvailable && wasAttached)
            {
                log.Debug("TAttachmentStatus.apiAttachNotAvailable) && WasAttached - close or show warning");
            }
        }

        /// <summary>
        /// Only logs the connection status.
        /// </summary>
        private static void ConnectionStatusEvent(TConnectionStatus status)
        {
            log.DebugFormat("ConnectionStatusEvent: {0}", status);
        }

        /// <summary>
        /// update mood if it has changed since last update
        /// </summary>
        /// <returns>did update?</returns>
        public bool UpdateMoodIfNew(string newMood)
        {
            // Compared ignoring case with the invariant culture: Skype showing "At work" with
            // newMood "at WORK" gives 0, so nothing is written and false is returned; "At home"
            // against "At work" writes and returns true.
            var moodOnSkype = GetTextMood();
            if (
                String.Compare(moodOnSkype, newMood,
                               StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return false;
            }
            UpdateTextMood(newMood);
            return true;
        }

        /// <summary>
        /// Retrive mood text from Skype
        /// </summary>
        /// <returns>mood text</returns>
        private String GetTextMood()
        {
            // Reads through the live skype object's current user profile, so the field must be
            // set.
            return skype.CurrentUserProfile.MoodText;
        }

        /// <summary>
        /// Update Skype mood text
        /// </summary>
        /// <param name="moodText">mood text</param>
        private void UpdateTextMood(String moodText)
        {
            log.DebugFormat("UpdateMood with following text: {0}", moodText);
            // Replaces the whole mood text on the current user's profile with the given string.
            skype.CurrentUserProfile.MoodText = moodText;
        }

        #region Fields

        /// <summary>
        /// Static, so the static handlers Skype_UserStatus and ConnectionStatusEvent can use it;
        /// the logger is named after the declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
