namespace SyncMood
{
    /// <summary>
    /// settings helper
    /// </summary>
    public interface ISettingsHelper
    {
        void LoadSettings();

        UserSettings UserSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Saves the current settings and then reads them back.
        /// </summary>
        void SaveAndLoadUserSettings();

        void Save();

        void ReloadUserSettings();

        string AppUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Folder that holds the per-user settings file.
        /// </summary>
        string UserSettingsDirectory
        {
            get;
            set;
        }
    }
}
