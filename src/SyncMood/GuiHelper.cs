using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using log4net;
using log4net.Repository.Hierarchy;

using SampleAppendersApp.Appender;
using System.Reflection;

namespace SyncMood
{
	/// <summary>
	/// Helper class for GUI enhancement.
	/// </summary>
	public class GuiHelper : IGuiHelper
	{
		/// <summary>
		/// Logger for current class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Must match the file appender name in the log4net configuration, compared
		/// case-insensitively.
		/// </summary>
		private const string FileAppenderLoggerName = "LogFileAppender";

		/// <summary>
		/// Version of application
		/// </summary>
		private string version;

		private readonly ISettingsHelper settingsHelper;

		/// <summary>
		/// Constructor with DI of <paramref name="settingsHelper"/>
		/// </summary>
		/// <param name="settingsHelper">Settings helper</param>
		public GuiHelper(ISettingsHelper settingsHelper)
		{
			this.settingsHelper = settingsHelper;
		}

		/// <summary>
		/// Main Init method.
		/// </summary>
		public void Init()
		{
			// Version is loaded first so the environment log includes it, and the GUI logger is
			// attached before settings load.
			LoadProductNameAndVersion();
			LogEnvironment();
			InitGuiLogger();
			this.settingsHelper.LoadSettings();
		}

		private static void InitGuiLogger()
		{
			// configure logger programatically
			var fireEventAppender = new FireEventAppender();
			fireEventAppender.ActivateOptions();

			Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
			// Only loggers under "PublicLog" at Info or above reach the form's log view.
			Logger guiLogger = (Logger)hierarchy.GetLogger("PublicLog");
			guiLogger.Level = log4net.Core.Level.Info;
			guiLogger.AddAppender(fireEventAppender);
		}

		/// <summary>
		/// Gets the file name of the log file appender.
		/// </summary>
		public string GetLogFilename()
		{
			Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
			var appenders = hierarchy.GetAppenders();
			string filename = string.Empty;

			foreach (var appender in appenders)
			{
				if (string.Compare(appender.Name, FileAppenderLoggerName, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					// The cast throws if an appender with this name is not a FileAppender; with no
					// match, an empty name is returned.
					log4net.Appender.FileAppender fileApp = (log4net.Appender.FileAppender)appender;
					filename = fileApp.File;
				}
			}

			return filename;
		}

		/// <summary>
		/// Log current OS version and environment.
		/// </summary>
		private void LogEnvironment()
		{
			log.InfoFormat("OS version: [{0}]", Environment.OSVersion);
			log.InfoFormat("Processor architecture: [{0}]", Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
			log.InfoFormat("Application version: [{0}]", this.Version);
		}

		public string Version
		{
			get
			{
				return version;
			}

			set
			{
				version = value;
			}
		}

		public void LoadProductNameAndVersion()
		{
			Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Wrapper for OpenUrl method.
		/// </summary>
		/// <param name="uri">Uri of title.</param>
		public void OpenUrl(Uri uri)
		{
			this.OpenUrl(uri.ToString());
		}

		/// <summary>
		/// Open URL in new thread.
		/// </summary>
		/// <param name="url">URL of site.</param>
		public void OpenUrl(string url)
		{
			try
			{
				// cannot reuse threaded ProcessStart method in this special case
				// Mono's shell execute on Linux does not reach the desktop's URL handler, so the URL
				// goes to xdg-open there.
				if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					ThreadPool.QueueUserWorkItem(delegate { StartProcess("xdg-open", url); });
				}
				else
				{
					ThreadPool.QueueUserWorkItem(delegate { StartProcess(url, null); });
				}
			}
			catch (Exception ex)
			{
				log.Error("Exception during opening Url (tread staring): ", ex);
			}
		}

		public void StartProcess(string processName, string arguments)
		{
			try
			{
				Process prc = new Process();
				prc.StartInfo.FileName = processName;

				if (string.IsNullOrEmpty(arguments) == false)
				{
					prc.StartInfo.Arguments = arguments;
				}

				prc.StartInfo.CreateNoWindow = false;
				// Shell execution lets a URL open in the default browser.
				prc.StartInfo.UseShellExecute = true;

				prc.Start();
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Exception StartProcess: process: [{0}], argument:[{1}], exception:{2}", processName, arguments, ex);
			}
		}

		public void ShowErrorMessageBox(string message)
		{
			ShowErrorMessageBoxStatic(message);
		}

		public bool ShowQuestionYesNoMessageBox(string message)
		{
			DialogResult result = MessageBox.Show(message, "SyncMood",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			// Any answer but Yes, including closing the box, counts as No.
			return DialogResult.Yes == result;
		}

		/// <summary>
		/// Wrapper for Error Message Box.
		/// </summary>
		/// <param name="message">Message to show.</param>
		public static void ShowErrorMessageBoxStatic(string message)
		{
			MessageBox.Show(message, "Application error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
