using System;

namespace SyncMood
{
	/// <summary>
	/// Describes the settings filename of a settings class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UserSettingsAttribute : Attribute
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingsAttribute"/> class.
		/// </summary>
		public UserSettingsAttribute(string aSettingFileName)
		{
			// Read by UserSettingsManager to build the file path; only the first instance is used
			// even though several are allowed.
			settingsFileName = aSettingFileName;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The settings file name.
		/// </summary>
		public string SettingsFileName
		{
			get
			{
				return settingsFileName;
			}
		}

		#endregion

		#region Private members

		/// <summary>
		/// The settings file name.
		/// </summary>
		private string settingsFileName;

		#endregion
	}
}
