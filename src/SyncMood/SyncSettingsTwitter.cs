/*
 * Holds the Twitter user name, the reply-ignoring flag and a force flag passed to
 * IMoodUpdater.DoTheJob; all fields are public and mutable.
 */
namespace SyncMood
{
    public class SyncSettingsTwitter
    {
        public SyncSettingsTwitter(string twitterUserName, bool ignoreReplyTweeets, bool force)
        {
            TwitterUserName = twitterUserName;
            IgnoreReplyTweeets = ignoreReplyTweeets;
            Force = force;
        }

        public string TwitterUserName;
        public bool IgnoreReplyTweeets;
        public bool Force;
    }
}
