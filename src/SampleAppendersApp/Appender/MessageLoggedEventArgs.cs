using System;
using log4net.Core;

namespace SampleAppendersApp.Appender
{
	/// <summary>
	/// Event args new MessageLogged event
	/// </summary>
	public class MessageLoggedEventArgs : EventArgs
	{
		/// <summary>
		/// Event message
		/// </summary>
		private readonly LoggingEvent m_loggingEvent;

		/// <summary>
		/// Public Constructor
		/// </summary>
		public MessageLoggedEventArgs(LoggingEvent loggingEvent)
		{
			// Holds the log4net event so handlers can read level and rendered message.
			m_loggingEvent = loggingEvent;
		}

		/// <summary>
		/// Get loggingEvent
		/// </summary>
		public LoggingEvent LoggingEvent
		{
			get
			{
				return m_loggingEvent;
			}
		}
	}
}
