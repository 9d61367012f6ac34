namespace SyncMood
{
	/// <summary>
	/// Loads and saves the application's user settings.
	/// </summary>
	public class SettingsHelper : ISettingsHelper
	{
		/// <summary>
		/// Current user settings.
		/// </summary>
		private UserSettings userSettings;

		/// <summary>
		/// Manager used for loading and saving of user settings.
		/// </summary>
		private UserSettingsManager userSettingsManager;

		private string appUrl = "http://www.product.example/SyncMood";

		private string userSettingsDirectory = "SyncMood";

		/// <summary>
		/// Application URL
		/// </summary>
		public string AppUrl
		{
			get
			{
				return appUrl;
			}

			set
			{
				appUrl = value;
			}
		}

		/// <summary>
		/// Directory of UserSettings
		/// </summary>
		public string UserSettingsDirectory
		{
			get
			{
				return userSettingsDirectory;
			}

			set
			{
				userSettingsDirectory = value;
			}
		}

		/// <summary>
		/// Initialization of user settings.
		/// </summary>
		public void LoadSettings()
		{
			// Must be called before Reload, Save or SaveAndLoad, which use this manager and would
			// throw otherwise.
			userSettingsManager = new UserSettingsManager(UserSettingsDirectory);
			userSettings = userSettingsManager.Load();
		}

		/// <summary>
		/// (Re)load of user settings.
		/// </summary>
		public void ReloadUserSettings()
		{
			userSettings = userSettingsManager.Load();
		}

		/// <summary>
		/// Save and load of user settings.
		/// </summary>
		public void SaveAndLoadUserSettings()
		{
			// Replaces the held instance with the freshly loaded copy.
			userSettings = userSettingsManager.SaveAndLoad(userSettings);
		}

		public void Save()
		{
			userSettingsManager.Save(userSettings);
		}

		/// <summary>
		/// Container of user settings.
		/// </summary>
		public UserSettings UserSettings
		{
			get
			{
				return userSettings;
			}

			set
			{
				userSettings = value;
			}
		}
	}
}
