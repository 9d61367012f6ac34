using System.Drawing;

namespace SyncMood
{
	/// <summary>
	/// Holds progress detail.
	/// </summary>
	public class SyncReportProgress
	{
		/// <summary>
		/// Text color.
		/// </summary>
		private Color color;

		/// <summary>
		/// Progress message 
		/// </summary>
		private string message;

		/// <summary>
		/// Immutable use is expected: set once for one log line and handed to the view.
		/// </summary>
		public SyncReportProgress(Color color, string message)
		{
			this.color = color;
			this.message = message;
		}

		public Color Color
		{
			get
			{
				return color;
			}

			set
			{
				color = value;
			}
		}

		public string Message
		{
			get
			{
				return message;
			}

			set
			{
				message = value;
			}
		}
	}
}
