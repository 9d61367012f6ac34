/*
 * Lets one process signal another through a hidden window. The constructor creates a zero-size
 * native window with a fixed caption, and the static senders find that window by its caption and
 * post a registered message to it. WndProc compares each incoming message with the ids registered
 * for the same names and raises ShowWindowMessageReceived or ShutdonwMessageReceived.
 * RegisterWindowMessage returns the same id for the same string in every process, so sender and
 * receiver agree on ids without sharing state.
 */
using System.Windows.Forms;

using log4net;

namespace SyncMood
{
	public class WindowMessagingHelper : NativeWindow
	{
		/// <summary>
		/// Logger.
		/// </summary>
		private static readonly ILog commandLog =
			LogManager.GetLogger("Command.WindowMessagingHelper");

		private const string messsageShowWindow = "SyncMood_ShowWindow";
		private const string messsageShutdown = "SyncMood_Shutdown";

		/// <summary>
		/// Zero means not yet registered; GetMessageShowWindowId and GetMessageShutdownId fill
		/// these in on first use.
		/// </summary>
		private int MessageIdShowWindow = 0;
		private int MessageIdShutdown = 0;

		private const string WindowTitleServer = "SyncMood_MessageServer";

		public delegate void MessageHandler();

		public event MessageHandler ShowWindowMessageReceived;
		public event MessageHandler ShutdonwMessageReceived;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern System.IntPtr RegisterWindowMessage(
			string lpString);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern System.IntPtr FindWindow(
			string lpClassName,
			string lpWindowName);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern System.IntPtr PostMessage(System.IntPtr hwnd, System.IntPtr wMsg, int wParam, int lParam);

		/// <summary>
		/// Events are raised on the thread that pumps this window's messages, and every message
		/// still reaches base.WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == GetMessageShowWindowId())
			{
				if (ShowWindowMessageReceived != null)
				{
					this.ShowWindowMessageReceived();
				}
			}
			else if (m.Msg == GetMessageShutdownId() && ShutdonwMessageReceived != null)
			{
				this.ShutdonwMessageReceived();
			}

			base.WndProc(ref m);
		}

		public static bool SendMessageShowWindow()
		{
			commandLog.Debug("Sending ShowWindow command");

			return SendMessage(messsageShowWindow);
		}

		public static bool SendMessageShutdown()
		{
			commandLog.Debug("Sending Shutdown command");

			return SendMessage(messsageShutdown);
		}

		private static bool SendMessage(string messageName)
		{
			// Finds the receiver only by caption, so this returns false until some process has
			// constructed a WindowMessagingHelper.
			System.IntPtr targetWindowId = FindWindow(null, WindowTitleServer);

			if (System.IntPtr.Zero.Equals(targetWindowId))
			{
				commandLog.Debug("Target command window was not found. Exit.");
				return false;
			}

			// get message Id
			System.IntPtr msgId = RegisterWindowMessage(messageName);

			PostMessage(targetWindowId, msgId, 0, 0);

			return true;
		}

		private int GetMessageShowWindowId()
		{
			if (this.MessageIdShowWindow == 0)
			{
				this.MessageIdShowWindow = RegisterWindowMessage(messsageShowWindow).ToInt32();
			}

			return this.MessageIdShowWindow;
		}

		private int GetMessageShutdownId()
		{
			if (this.MessageIdShutdown == 0)
			{
				this.MessageIdShutdown = RegisterWindowMessage(messsageShutdown).ToInt32();
			}

			return this.MessageIdShutdown;
		}

		public WindowMessagingHelper()
		{
			CreateParams cp = new CreateParams
			{
				Width = 0,
				Height = 0,
				X = 0,
				Y = 0,
				Caption = WindowTitleServer
			};

			// Creating the handle here is what makes this window findable by WindowTitleServer.
			this.CreateHandle(cp);
		}
	}
}
