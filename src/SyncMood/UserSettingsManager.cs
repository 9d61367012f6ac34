using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using log4net;

namespace SyncMood
{
	/// <summary>
	/// Describes the user settings manager.
	/// </summary>
	public class UserSettingsManager
	{
		/// <summary>
		/// Logger for this class
		/// </summary>
		private static readonly ILog log =
			LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Object used for synchronization
		/// </summary>
		private static readonly object internalSyncObject = new object();

		/// <summary>
		/// File path. 
		/// </summary>
		private string filePath;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingsManager"/> class.
		/// </summary>
		/// <param name="subDirectory">Subdirectory name of setting file i.e. MoodUpdater</param>
		public UserSettingsManager(string subDirectory)
		{
			// The file name comes from the attribute on UserSettings; a missing attribute fails
			// construction.
			var attrs = typeof(UserSettings).GetCustomAttributes(typeof(UserSettingsAttribute), false);

			if (attrs.Length < 1)
			{
				throw new ApplicationException(string.Format("No UserSettingsAttribute is found for type {0}", typeof(UserSettings)));
			}

			UserSettingsAttribute attr = (UserSettingsAttribute)attrs[0];

			string settingsFileName = attr.SettingsFileName;
			string appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// Settings live per user under the roaming application data folder, e.g.
			// ...\AppData\Roaming\SyncMood\Tweet2SkypeMoodSettings.xml.
			string settingsDestDir = Path.Combine(appDataDirectory, subDirectory);
			filePath = Path.Combine(settingsDestDir, settingsFileName);
		}

		/// <summary>
		/// Gets or sets the file path.
		/// </summary>
		public string FilePath
		{
			get
			{
				return filePath;
			}

			set
			{
				filePath = value;
			}
		}

		/// <summary>
		/// Loads the application's user settings.
		/// </summary>
		/// <returns>
		/// The application's user settings.
		/// If an error occurred empty settings are returned.
		/// </returns>
		public UserSettings Load()
		{
			log.DebugFormat("Loading settings from: {0}", FilePath);

			UserSettings userSettings;

			// A missing file yields default settings rather than an error.
			if (File.Exists(FilePath) == false)
			{
				userSettings = new UserSettings();
			}
			else
			{
				try
				{
					// do deserialize
					XmlSerializer formatter = new XmlSerializer(typeof(UserSettings));

					using (TextReader textReader = File.OpenText(FilePath))
					using (XmlReader xmlReader = XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
					{
						userSettings = (UserSettings)formatter.Deserialize(xmlReader);
						textReader.Close();
					}
				}
				catch (Exception ex)
				{
					// A corrupt file is logged and replaced by defaults; the bad file is
					// overwritten on the next save.
					log.ErrorFormat("An error occurs during loading settings of {0} from {1}. Empty settings will be created instead. Error: {2}",
									typeof(UserSettings), FilePath, ex);
					userSettings = new UserSettings();
				}
			}

			return userSettings;
		}

		/// <summary>
		/// Saves the specified user settings.
		/// </summary>
		/// <param name="settings">
		/// The settings to save.
		/// </param>
		public void Save(UserSettings settings)
		{
			log.DebugFormat("Saving settings to: {0}", FilePath);

			// Unlike Load, serialization or IO errors here propagate to the caller.
			XmlSerializer formatter = new XmlSerializer(typeof(UserSettings));
			
			// create file and serialize settings
			using (TextWriter textWriter = CreateFile())
			{
				formatter.Serialize(textWriter, settings);
				textWriter.Close();
			}
		}

		/// <summary>
		/// Save and load of user settings.
		/// </summary>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <returns>
		/// New loaded settings.
		/// </returns>
		public UserSettings SaveAndLoad(UserSettings settings)
		{
			this.Save(settings);
			// Reloading returns a fresh instance, so callers must replace their reference.
			return Load();
		}

		/// <summary>
		/// Creates the target XML file and necessary directories.
		/// </summary>
		/// <returns>
		/// Text writer. 
		/// </returns>
		public TextWriter CreateFile()
		{
		    string directoryName = Path.GetDirectoryName(FilePath);

		    TextWriter textWriter;

			// static lock prevent conflicts between multiple instances
			lock (internalSyncObject)
			{
				if (Directory.Exists(directoryName) == false)
				{
					Directory.CreateDirectory(directoryName);
				}

				// Overwrites any existing file.
				textWriter = File.CreateText(FilePath);
			}

		    return textWriter;
		}
	}
}
