/*
 * Declares opening and closing a Skype connection, plus a mood update that reports whether it
 * wrote.
 */
namespace SyncMood
{
    /// <summary>
    /// skype operations
    /// </summary>
    public interface ISkypeHelper
    {
        void InitSkypeConnection();

        void CloseSkypeConnection();

        bool UpdateMoodIfNew(string newMood);
    }
}
