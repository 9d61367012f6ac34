using System;
using System.Xml.Serialization;

namespace SyncMood
{
	/// <summary>
	/// Serializeable settings class. 
	/// Settings are related to user settings in GUI (i.e username, etc.)
	/// </summary>
	[Serializable]
	[XmlRoot("UserSettings")]
	[UserSettings("Tweet2SkypeMoodSettings.xml")]
	public class UserSettings
	{
		#region Properties

		/// <summary>
		/// Twitter username
		/// </summary>
		[XmlElement("TwitterUsername")]
		public string TwitterUsername = "";

		/// <summary>
		/// Flags if the reply tweets will be ignored. 
		/// </summary>
		[XmlElement("IgnoreReplyTweeets")]
		public bool IgnoreReplyTweeets = true;

		/// <summary>
		/// Flag which describe if timer is running for updating
		/// </summary>
		[XmlElement("TimerEnabledSetting")]
		public bool TimerEnabled = true;

		/// <summary>
		/// Interval of timer, in minutes.
		/// </summary>
		[XmlElement("TimerIntervalInMinutes")]
		public int TimerIntervalInMinutes = 5;

		/// <summary>
		/// Last tweet used in Skype during previous sync
		/// </summary>
		[XmlElement("PreviosMood")]
		public string PreviosMood = string.Empty;

		#endregion Properties

		#region Distinct

		/// <summary>
		/// Only username and timer fields take part; reply flag and previous mood are ignored.
		/// </summary>
		public bool Equals(UserSettings obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return Equals(obj.TwitterUsername, TwitterUsername)
				   && obj.TimerEnabled.Equals(TimerEnabled)
				   && obj.TimerIntervalInMinutes == TimerIntervalInMinutes;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj.GetType() != typeof(UserSettings))
			{
				return false;
			}

			return Equals((UserSettings)obj);
		}

		/// <summary>
		/// Returns the HashCode of the userSettings object
		/// </summary>
		/// <returns>
		/// The the HashCode of the userSettings object
		/// </returns>
		public override int GetHashCode()
		{
			// Must stay consistent with Equals, so it uses the same three fields.
			unchecked
			{
				int result = TwitterUsername != null ? TwitterUsername.GetHashCode() : 0;
				// 397 is an odd multiplier that spreads field bits; unchecked lets the product
				// wrap instead of throwing.
				result = (result * 397) ^ TimerEnabled.GetHashCode();
				result = (result * 397) ^ TimerIntervalInMinutes;
				return result;
			}
		}

		/// <summary>
		/// Returns a string representing the conent of the userSettings object
		/// </summary>
		/// <returns>
		/// A string that contains the username and timer values of the userSettings object
		/// </returns>
		public override string ToString()
		{
			return string.Format("TwitterUsername: {0}, TimerEnabledSetting: {1}, TimerIntervalInMinutes: {2}", TwitterUsername, TimerEnabled, TimerIntervalInMinutes);
		}

		#endregion
	}
}
