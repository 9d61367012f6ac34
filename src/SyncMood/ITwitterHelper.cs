namespace SyncMood
{
    /// <summary>
    /// Help to get last tweet
    /// </summary>
    public interface ITwitterHelper
    {
        /// <summary>
        /// Returns the latest post text for the given user name.
        /// </summary>
        string GetTweet(string username);
    }
}
