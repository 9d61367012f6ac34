using System.Runtime.CompilerServices;
using log4net.Appender;
using log4net.Core;

namespace SampleAppendersApp.Appender
{
	/// <summary>
	/// FireEventAppender has the specific function of
	/// raising a MessageLogged event / delegate
	/// with the logging event sent to log4net.
	/// </summary>
	public class FireEventAppender : AppenderSkeleton
	{
		/// <summary>
		/// The most recently created FireEventAppender instance.
		/// </summary>
		private static FireEventAppender m_instance;

		/// <summary>
		/// Event MessageLoggedEventHandler is how we pass log4net messages.
		/// The event is raised on the logging thread.
		/// </summary>
		public event MessageLoggedEventHandler MessageLoggedEvent;

		/// <summary>
		/// The most recently created FireEventAppender instance.
		/// </summary>
		public static FireEventAppender Instance
		{
			get
			{
				return m_instance;
			}
		}

		private FixFlags m_fixFlags = FixFlags.All;

		/// <summary>
		/// Default constructor for FireEventAppender
		/// </summary>
		public FireEventAppender()
		{
			// Each new appender replaces the static instance, so subscribers attached to an older
			// one stop receiving messages.
			m_instance = this;
		}

		/// <summary>
		/// Gets or sets the fields that will be fixed in the event
		/// </summary>
		public virtual FixFlags Fix
		{
			get
			{ 
				return m_fixFlags;
			}
			set
			{
				m_fixFlags = value;
			}
		}

		/// <summary>
		/// This method is called by the LogManager when a message is logged.
		/// </summary>
		/// <remarks>
		/// It fixes the logging event and raises <see cref="MessageLoggedEvent"/>.
		/// </remarks>
		/// <param name="loggingEvent">LoggingEvent</param>
		protected override void Append(LoggingEvent loggingEvent)
		{
			// Fix or add parameters like UserName, UserHost, Thread, UserHost, Date etc
			loggingEvent.Fix = Fix;

			// Copying the delegate avoids a race with a handler being removed between the check
			// and the call.
			MessageLoggedEventHandler handler = MessageLoggedEvent;

			if(handler != null)
			{
				handler(this, new MessageLoggedEventArgs(loggingEvent));
			}
		}
	}
}
