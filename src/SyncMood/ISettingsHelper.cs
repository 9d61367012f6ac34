namespace SyncMood
{
	/// <summary>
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
