namespace SyncMood
{
    /// <summary>
    /// result of mood update
    /// </summary>
    public enum UpdateResult
    {
        Success = 0,
        Error = 1,
        /// <summary>
        /// The mood already matched, so nothing was written.
        /// </summary>
        NoNeedForUpdate = 2
    }
}
