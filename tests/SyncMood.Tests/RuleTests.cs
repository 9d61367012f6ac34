using System.IO;
using Xunit;
using static SyncMood.Tests.RunningProgram;

namespace SyncMood.Tests
{
    /// <summary>
    /// The rules the jobs rest on, through MoodUpdater, TwitterHelper and SkypeHelper joined as
    /// IocContainer joins them, with both stand-ins.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ReplyIsNotTakenWhileRepliesAreIgnored()
        {
            // The newest post is the reply, so ignoring replies gives no update rather than
            // falling back to "A post".
            Posts("reply_user", "@friend a reply", "A post");
            Mood = "before";

            Assert.Equal(UpdateResult.NoNeedForUpdate, Sync(new MoodUpdater(new TwitterHelper(), new SkypeHelper()), "reply_user", true, true));
            Assert.Equal("before", Mood);
            Assert.Equal(UpdateResult.Success, Sync(new MoodUpdater(new TwitterHelper(), new SkypeHelper()), "reply_user", false, false));
            Assert.Equal("@friend a reply", Mood);
        }

        [Fact]
        public void PreviousPostIsPushedAgainOnlyWhenForcedAndSkypeDiffers()
        {
            Posts("same_user", "Same post");
            Mood = "changed in Skype";
            // Setting PreviosTweet makes the current post count as already pushed.
            var updater = new MoodUpdater(new TwitterHelper(), new SkypeHelper()) { PreviosTweet = "Same post" };

            Assert.Equal(UpdateResult.NoNeedForUpdate, Sync(updater, "same_user", false, false));
            Assert.Equal("changed in Skype", Mood);
            Assert.Equal(UpdateResult.Success, Sync(updater, "same_user", false, true));
            Assert.Equal("Same post", Mood);

            // This differs from the post only in letter case, and even a forced sync leaves it
            // alone, so the comparison ignores case.
            Mood = "SAME POST";
            Assert.Equal(UpdateResult.NoNeedForUpdate, Sync(updater, "same_user", false, true));
            Assert.Equal("SAME POST", Mood);
        }

        [Fact]
        public void BlankOrUnknownUserNameIsInvalid()
        {
            var twitter = new TwitterHelper();
            Assert.Throws<InvalidTwitterNameException>(() => twitter.GetTweet(" "));
            Assert.Throws<InvalidTwitterNameException>(() => twitter.GetTweet("no_such_user"));
            // An empty name comes back as an Error result through the event, not as an exception.
            Assert.Equal(UpdateResult.Error, Sync(new MoodUpdater(twitter, new SkypeHelper()), "", false, true));
        }

        [Fact]
        public void CorruptSettingsFileLoadsDefaults()
        {
            var manager = new UserSettingsManager("SyncMood");
            // Saving first creates the file at FilePath, so the truncated XML replaces real
            // settings.
            manager.Save(Saved("someone", timer: false));
            File.WriteAllText(manager.FilePath, "<UserSettings><TwitterUsername>broken");

            Assert.Equal(new UserSettings(), manager.Load());
        }

        private static UpdateResult Sync(MoodUpdater updater, string user, bool ignoreReplies, bool force)
        {
            // This stays null unless DoTheJob raises MoodUpdatedEvent before returning, and then
            // result.Value throws.
            UpdateResult? result = null;
            updater.MoodUpdatedEvent += r => result = r;
            updater.DoTheJob(new SyncSettingsTwitter(user, ignoreReplies, force));
            return result.Value;
        }
    }
}
