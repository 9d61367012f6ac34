/*
 * Delegate carrying an UpdateResult; IMoodUpdater's MoodUpdatedEvent uses this type.
 */
namespace SyncMood
{
    public delegate void ProgressFinished(UpdateResult result);
}
