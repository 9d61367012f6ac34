/*
 * Syncs a Twitter user's newest post into the Skype mood. UpdateMood fetches the post through
 * ITwitterHelper and stops early for a reply when replies are ignored, or for a post equal to
 * PreviosTweet unless Force is set. Otherwise it opens a Skype connection, writes the mood and
 * closes the connection in a finally block. DoTheJob wraps this, turns any exception into
 * UpdateResult.Error and raises MoodUpdatedEvent with the result.
 */
using System;
using log4net;

namespace SyncMood
{
    /// <summary>
    /// Writes the newest post of a Twitter user into the Skype mood text.
    /// </summary>
    public class MoodUpdater : IMoodUpdater
    {
        /// <summary>
        /// Under "PublicLog", so the form's log shows what happens.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("PublicLog.MoodUpdater");

        private readonly ITwitterHelper twitterHelper;

        private readonly ISkypeHelper skypeHelper;

        public MoodUpdater(ITwitterHelper twitterHelper, ISkypeHelper skypeHelper)
        {
            this.twitterHelper = twitterHelper;
            this.skypeHelper = skypeHelper;
        }

        /// <summary>
        /// Last post written, or found already in place; it is set only when the Skype call
        /// returned, so a failed run is retried next time.
        /// </summary>
        public string PreviosTweet { get; set; }

        public event ProgressFinished MoodUpdatedEvent;

        /// <summary>
        /// Runs on a worker thread: every error is logged and reported as <see cref="UpdateResult.Error"/>.
        /// </summary>
        public void DoTheJob(SyncSettingsTwitter syncSettings)
        {
            UpdateResult result;
            try
            {
                result = UpdateMood(syncSettings);
            }
            catch (Exception ex)
            {
                log.Error("Skype mood was not updated: " + ex.Message, ex);
                result = UpdateResult.Error;
            }

            // Copied to a local so an unsubscribe between the check and the call cannot leave a
            // null delegate.
            var handler = MoodUpdatedEvent;
            if (handler != null)
            {
                handler(result);
            }
        }

        private UpdateResult UpdateMood(SyncSettingsTwitter syncSettings)
        {
            log.InfoFormat("Reading the newest post of {0}", syncSettings.TwitterUserName);
            string tweet = twitterHelper.GetTweet(syncSettings.TwitterUserName);

            // Checked before the PreviosTweet test and regardless of Force, so while replies are
            // ignored a reply never reaches Skype or PreviosTweet.
            if (syncSettings.IgnoreReplyTweeets && tweet.StartsWith("@"))
            {
                log.Info("The newest post is a reply and is ignored.");
                return UpdateResult.NoNeedForUpdate;
            }

            if (!syncSettings.Force && tweet == PreviosTweet)
            {
                log.Info("There is no new post.");
                return UpdateResult.NoNeedForUpdate;
            }

            bool updated;
            skypeHelper.InitSkypeConnection();
            try
            {
                updated = skypeHelper.UpdateMoodIfNew(tweet);
            }
            finally
            {
                CloseSkypeConnection();
            }

            // Stored even when UpdateMoodIfNew returned false, so the same post stops at the check
            // above next run without opening Skype.
            PreviosTweet = tweet;
            log.Info(updated ? "Skype mood was updated: " + tweet : "Skype mood is up to date.");
            return updated ? UpdateResult.Success : UpdateResult.NoNeedForUpdate;
        }

        /// <summary>
        /// Errors while closing are only logged as warnings. Thrown inside the finally above, they
        /// would replace the result or the exception from UpdateMoodIfNew.
        /// </summary>
        private void CloseSkypeConnection()
        {
            try
            {
                skypeHelper.CloseSkypeConnection();
            }
            catch (Exception ex)
            {
                log.Warn("Skype connection was not released: " + ex.Message);
            }
        }
    }
}
