using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using SampleAppendersApp.Appender;

namespace SyncMood
{
	/// <summary>
	/// Controller for <see cref="Form1"/>
	/// </summary>
	public class MainFormController
	{
		/// <summary>
		/// Logger for this class
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly ILog guiLog = LogManager.GetLogger("PublicLog.MainFormController");

		/// <summary>
		/// View
		/// </summary>
		private readonly IMainFormView view;

		/// <summary>
		/// Flag if application should exit.
		/// </summary>
		private bool mustExit;

		/// <summary>
		/// <see cref="IMoodUpdater"/>
		/// </summary>
		private readonly IMoodUpdater moodUpdater;

		/// <summary>
		/// <see cref="IGuiHelper"/>
		/// </summary>
		private readonly IGuiHelper guiHelper;

		/// <summary>
		/// Captured at construction, so the controller must be created on the UI thread; on another
		/// thread this is null and every Post fails.
		/// </summary>
		private readonly SynchronizationContext syncCtx = SynchronizationContext.Current;

		private WindowMessagingHelper windowMessagingHelper;

		/// <summary>
		/// <see cref="ISettingsHelper"/>
		/// </summary>
		private readonly ISettingsHelper settingsHelper;
		private readonly IAutoStart autostart;

		/// <summary>
		/// Constructor with dependency injection of <paramref name="view"/>, <paramref name="settingsHelper"/>, 
		/// <paramref name="moodUpdater"/> and <paramref name="guiHelper"/>
		/// </summary>
		/// <param name="view">Main form</param>
		/// <param name="settingsHelper">Instance of type <see cref="ISettingsHelper"/></param>
		/// <param name="moodUpdater">Instance of type <see cref="IMoodUpdater"/></param>
		/// <param name="guiHelper">Instance of type <see cref="IGuiHelper"/></param>
		/// <param name="autostart">Instance of type <see cref="IAutoStart"/></param>
		public MainFormController(IMainFormView view, ISettingsHelper settingsHelper, IMoodUpdater moodUpdater, IGuiHelper guiHelper, IAutoStart autostart)
		{
			this.view = view;
			// Subscribed before the settings are read; the event may arrive on a worker thread, so
			// the handler posts back to the UI.
			moodUpdater.MoodUpdatedEvent += SyncFinished_Event;
			this.settingsHelper = settingsHelper;
			this.moodUpdater = moodUpdater;
			this.guiHelper = guiHelper;
			this.autostart = autostart;
			
			// Restores the last mood so an unchanged post is not pushed again after a restart.
			moodUpdater.PreviosTweet = settingsHelper.UserSettings.PreviosMood;
		}

		public void Initialized()
		{
			// The message window and log hook are created here rather than in the constructor,
			// once the form exists.
			InitMessagingHelper();
			HookupOnFireEvent(true);

			var userSettings = settingsHelper.UserSettings;

			view.TwitterUsername = userSettings.TwitterUsername;

			view.TimerEnabledSetting = userSettings.TimerEnabled;
			view.TimerIntervalSetting = userSettings.TimerIntervalInMinutes.ToString();

			view.IgnoreReplyTweeets = userSettings.IgnoreReplyTweeets;

			view.IsAutostartable = autostart.EnabledThroughRegistry;

			SetTimer(userSettings.TimerEnabled, userSettings.TimerIntervalInMinutes);

			if (!string.IsNullOrEmpty(userSettings.TwitterUsername))
			{
				// sync automatically at start 
				view.WindowState = FormWindowState.Minimized;
				// Starts hidden in the tray; the first sync is posted so it runs after
				// initialization finishes on the message loop.
				RestoreOrMinimizeForm(false);
				syncCtx.Post(e => StartImport(false), null);
			}
		}

		private void InitMessagingHelper()
		{
			this.windowMessagingHelper = new WindowMessagingHelper();
			this.windowMessagingHelper.ShowWindowMessageReceived += this.On_ShowWindowMessage;
			this.windowMessagingHelper.ShutdonwMessageReceived += this.On_ShutdownMessage;
		}

		private void SetTimer(bool enabled, int minutes)
		{
			// A zero interval disables the timer even when the setting is on.
			this.view.TimerEnabled = enabled && minutes != 0;

			if (this.view.TimerEnabled)
			{
				// Minutes to milliseconds, e.g. 5 gives 300000; TryToParseTimeInterval keeps minutes
				// at most 35791, so this does not overflow int.
				var intervalInMillis = minutes * 60000;

				this.view.TimerInterval = intervalInMillis;

				guiLog.InfoFormat("Timer set to {0} minutes", minutes);
			}
		else
			{
				guiLog.InfoFormat("Timer disabled");
			}
		}

		private void On_ShutdownMessage()
		{
			log.Debug("Shutdown message received");
			this.ExplicitExit();
		}

		private void On_ShowWindowMessage()
		{
			log.Debug("ShowWindow message received");

			if (this.view.WindowState == FormWindowState.Minimized)
			{
				this.HideOrRestoreInTray();
			}
		}

		private void SyncFinished_Event(UpdateResult result)
		{
			// Any result other than Error counts as a completed run, so "no change" shows no tip
			// at all.
			bool wasSuccessfullyInitialized = result != UpdateResult.Error;
			bool wasUpdated = result == UpdateResult.Success;

			// show result on UI thread
			syncCtx.Post(
				delegate 
				{
					if (wasUpdated)
					{
						this.view.ShowBaloonTip("SyncMood", "Skype mood was updated.", ToolTipIcon.Info);
					}
					else if (!wasSuccessfullyInitialized)
					{
						this.view.ShowBaloonTip("SyncMood", "Error during Skype mood update.", ToolTipIcon.Error);
					}
				},
				null); // state           
		}

		/// <summary>
		/// Raised when the application is closing
		/// </summary>
		/// <param name="closeReason">
		/// close reason, <see cref="CloseReason"/> 
		/// </param>
		/// <returns>
		/// True if closing should be cancelled and the form hidden into tray.
		/// </returns>
		public bool Closing(CloseReason closeReason)
		{
			// Only a user close without ExplicitExit asks; system shutdown and explicit exit close
			// immediately.
			if (!mustExit && closeReason == CloseReason.UserClosing)
			{
				if (this.guiHelper.ShowQuestionYesNoMessageBox("Do you really want to close application\nClick Yes to close, No to hide into tray bar."))
				{
					return false;
				}

				this.view.WindowState = FormWindowState.Minimized;
				this.RestoreOrMinimizeForm(false);
				
				// True cancels the close and the form is hidden into the tray instead.
				return true;
			}

			return false;
		}

		public void Closed()
		{
			// Settings are saved before unhooking so the save's log lines still reach the view.
			SaveSettings();
			HookupOnFireEvent(false);
			// Hiding the tray icon prevents a stale icon lingering after exit.
			view.NotifyIconVisible = false;
		}

		public void SaveSettings()
		{
			this.settingsHelper.UserSettings.TwitterUsername = this.view.TwitterUsername;
			this.settingsHelper.UserSettings.IgnoreReplyTweeets = this.view.IgnoreReplyTweeets;
			this.settingsHelper.UserSettings.TimerEnabled = this.view.TimerEnabledSetting;
			this.settingsHelper.UserSettings.TimerIntervalInMinutes = TryToParseTimeInterval(this.view.TimerIntervalSetting);
			this.settingsHelper.UserSettings.PreviosMood = this.moodUpdater.PreviosTweet;
			this.settingsHelper.Save();
		}

		private static int TryToParseTimeInterval(string timeInterval)
		{
			int intervalInMinutes;
			if (!int.TryParse(timeInterval, out intervalInMinutes) || intervalInMinutes < 0 || intervalInMinutes > int.MaxValue / 60000)
			{
				// Unparsable text, and negative numbers or ones whose milliseconds overflow int, which
				// the timer can't take, fall back to 5 minutes.
				intervalInMinutes = 5;
			}

			return intervalInMinutes;
		}

		/// <summary>
		/// Shows or hide form. 
		/// </summary>
		public void HideOrRestoreInTray()
		{
			bool formIsMinimized = this.view.WindowState == FormWindowState.Minimized;

			if (!formIsMinimized)
			{
				this.view.WindowState = FormWindowState.Minimized;
			}

			this.RestoreOrMinimizeForm(formIsMinimized);
		}

		public void SetOpenHideMenuText()
		{
			// set context menu text
			this.view.OpenOrHideItemText = this.view.WindowState == FormWindowState.Minimized ? "Open" : "Hide";
		}

		public void RestoreOrMinimizeForm(bool makeFormVisible)
		{
			this.view.ShowInTaskbar = makeFormVisible;
			this.view.Visible = makeFormVisible;

			if (makeFormVisible)
			{
				this.view.WindowState = FormWindowState.Normal;
				ActivateIfVisible();
			}
		}

		private void ActivateIfVisible()
		{
			if (this.view.Visible && !this.view.Focused)
			{
				this.view.Activate();
			}
		}

		public void ExplicitExit()
		{
			this.mustExit = true;
			this.view.Close();
		}

		public void About()
		{
			this.guiHelper.OpenUrl(this.settingsHelper.AppUrl);
		}

		public void Resized()
		{
			// hide form to tray if minimized
			if (this.view.WindowState == FormWindowState.Minimized)
			{
				this.RestoreOrMinimizeForm(false);
			}
		}

		public void NotifyIconMouseCliked(MouseButtons clickedButton)
		{
			if (MouseButtons.Right == clickedButton)
			{
				this.view.ShowContextStripMenu();
			}
		}

		public void NotifyIconMouseDoubleCliked(MouseButtons clickedButton)
		{
			if (MouseButtons.Left == clickedButton)
			{
				this.HideOrRestoreInTray();
			}
		}

		private void StartImport(bool force)
		{
			try
			{
				view.ClearLog();

				// Throws if the username is null; the exception is caught and logged below.
				string twitterUsername = view.TwitterUsername.Trim();

				var syncSettings = new SyncSettingsTwitter(twitterUsername, view.IgnoreReplyTweeets, force);

				// create background thread
				var backgroundWorkerThread = new Thread(data => 
								moodUpdater.DoTheJob(syncSettings));

				// (!) the thread with specified STA apartment state should be created,
				// otherwise for some reason no sync messages will be shown
				backgroundWorkerThread.SetApartmentState(ApartmentState.STA);
				// The update runs off the UI thread so the form stays responsive; results come
				// back through posted events.
				backgroundWorkerThread.Start();
			}
			catch (Exception ex)
			{
				guiLog.Error("Error during updating Skype Mood: " + ex.Message);
			}
		}

		/// <summary>
		/// Adds the supplied message to the log.
		/// Info and debug messages are logged black, warnings dark blue, all others red.
		/// </summary>
		/// <param name="level">
		/// The level of the message
		/// </param>
		/// <param name="message">
		/// The message to log
		/// </param>
		public void LogEvent(Level level, string message)
		{
			// Only errors get a level prefix, e.g. "ERROR: message".
			string logString = level != Level.Error? message : string.Format("{0}: {1}", level, message);

			Color logColor = Color.Red; // default

			if (level == Level.Info || level ==  Level.Debug)
			{
				logColor = Color.Black;
			}
			else if (level == Level.Warn)
			{
				logColor = Color.DarkBlue;
			}

			// switches to UI thread and add new line
			syncCtx.Post(
				delegate
				{
					this.view.AddLogRecord(new SyncReportProgress(logColor, logString));
				},
				null);
		}

		private void HookupOnFireEvent(bool HookOnEvent)
		{
			// Null when logging was not initialized, in which case the view log stays empty.
			if (FireEventAppender.Instance == null)
			{
				// Note: this could happen if log4net isn't configured yet
				log.Warn("Null FireEventAppender.Instance");
			}
			else
			{
				if (HookOnEvent)
				{
					FireEventAppender.Instance.MessageLoggedEvent +=
						FireEventAppender_MessageLoggedEventHandler;
				}
				else
				{
					FireEventAppender.Instance.MessageLoggedEvent -=
						FireEventAppender_MessageLoggedEventHandler;
				}
			}
		}

		private void FireEventAppender_MessageLoggedEventHandler(
			object sender, MessageLoggedEventArgs e)
		{
			LogEvent(e.LoggingEvent.Level, e.LoggingEvent.RenderedMessage);
		}

		public void ShowLog()
		{
			try
			{
				string fileName = guiHelper.GetLogFilename();

				guiHelper.StartProcess("notepad.exe", fileName);
			}
			catch (Exception ex)
			{
				log.Error("Exception during opening log file.", ex);
			}
		}

		public void TimerSettingsWereChanged()
		{
			// Applies edited timer values immediately without saving them.
			SetTimer(this.view.TimerEnabledSetting, TryToParseTimeInterval(this.view.TimerIntervalSetting));
		}

		public void TimerTriggered()
		{
			guiLog.Info("Action was triggerd by timer.");
			StartImport(false);
		}

		public void ImportButtonClicked()
		{
			guiLog.Info("Force mood update.");
			StartImport(true);
		}

		public void SetAutostart()
		{
			autostart.EnabledThroughRegistry = this.view.IsAutostartable;
		}
	}
}
