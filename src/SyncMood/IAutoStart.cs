namespace SyncMood
{
    /// <summary>
    /// start of the application at user logon
    /// </summary>
    public interface IAutoStart
    {
        /// <summary>
        /// is autostart registered in registry
        /// </summary>
        bool EnabledThroughRegistry
        {
            get;
            set;
        }
    }
}
