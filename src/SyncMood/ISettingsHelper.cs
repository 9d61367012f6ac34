namespace SyncMood
{
	/// <summary>
	/// settings helper
	/// Access to application and user settings.
	/// </summary>
	public interface ISettingsHelper
	{
		/// <summary>
		/// Application URL
		/// </summary>
		string AppUrl { get; set; }

		/// <summary>
		/// Directory of UserSettings
		/// Folder that holds the per-user settings file.
		/// </summary>
		string UserSettingsDirectory { get; set; }

		/// <summary>
		/// Initialization of user settings.
		/// </summary>
		void LoadSettings();

		/// <summary>
		/// (Re)load of user settings.
		/// </summary>
		void ReloadUserSettings();

		/// <summary>
		/// Save and load of user settings.
		/// Saves the current settings and then reads them back.
		/// </summary>
		void SaveAndLoadUserSettings();

		/// <summary>
		/// Persists the current settings; LoadSettings must have run first.
		/// </summary>
		void Save();

		/// <summary>
		/// Container of user settings.
		/// </summary>
		UserSettings UserSettings { get; set; }
	}
}
