namespace SyncMood
{
    /// <summary>
    /// class for updating mood in skype from twitter
    /// </summary>
    public interface IMoodUpdater
    {
        #region Properties

        /// <summary>
        /// get previous tweet
        /// </summary>
        string PreviosTweet
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// do the job - update skpe mood
        /// </summary>
        void DoTheJob(SyncSettingsTwitter syncSettings);

        #endregion

        #region Events
        /// <summary>
        /// mood updated
        /// </summary>
        event ProgressFinished MoodUpdatedEvent;

        #endregion
    }
}
