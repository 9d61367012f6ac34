/*
 * Binds the main window's controls to IMainFormView and forwards each user, timer and tray event
 * straight to Controller, which holds the logic. The properties only read or write a control or
 * the timer, so the controller sees widgets as plain values. Controller must be assigned before
 * the form loads, because Form1_Load calls it first. Log records are stored as SyncReportProgress
 * objects in an owner-drawn list box and painted in each record's colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyncMood
{
	/// <summary>
	/// Main window with its tray icon; <see cref="MainFormController"/> drives it.
	/// </summary>
	public partial class Form1 : Form, IMainFormView
	{
		/// <summary>
		/// Builds the controls, then gives the window and the tray icon the generic application
		/// icon, since InitializeComponent sets neither.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			Icon = SystemIcons.Application;
			notifyIcon.Icon = SystemIcons.Application;
		}

		/// <summary>
		/// Checked once per process: only the Mono runtime defines the type Mono.Runtime.
		/// </summary>
		private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

		/// <summary>
		/// Set by whoever creates the form; every event handler below dereferences it without a
		/// null check.
		/// </summary>
		public MainFormController Controller { get; set; }

		/// <summary>
		/// A form hidden into the tray counts as minimized: Mono reports a hidden window, and any
		/// window when no window manager runs, as Normal.
		/// </summary>
		FormWindowState IMainFormView.WindowState
		{
			get { return Visible ? WindowState : FormWindowState.Minimized; }
			set { WindowState = value; }
		}

		/// <summary>
		/// Under Mono, changing ShowInTaskbar recreates the window, which raises Load again and
		/// loses its state; a hidden window is on no taskbar there anyway.
		/// </summary>
		bool IMainFormView.ShowInTaskbar
		{
			get { return ShowInTaskbar; }
			set
			{
				// On other runtimes the value passes through; under Mono the setter does nothing,
				// so the getter may not return what was set.
				if (!isMono)
				{
					ShowInTaskbar = value;
				}
			}
		}

		public string OpenOrHideItemText
		{
			get { return openHideMenuItem.Text; }
			set { openHideMenuItem.Text = value; }
		}

		public bool NotifyIconVisible
		{
			get { return notifyIcon.Visible; }
			set { notifyIcon.Visible = value; }
		}

		public string TwitterUsername
		{
			get { return usernameTextBox.Text; }
			set { usernameTextBox.Text = value; }
		}

		public bool TimerEnabledSetting
		{
			get { return timerCheckBox.Checked; }
			set { timerCheckBox.Checked = value; }
		}

		public string TimerIntervalSetting
		{
			get { return intervalTextBox.Text; }
			set { intervalTextBox.Text = value; }
		}

		/// <summary>
		/// This is the running timer, kept apart from TimerEnabledSetting, which is the check box.
		/// The controller can leave the timer off while the box is checked, as with an interval of
		/// "0".
		/// </summary>
		public bool TimerEnabled
		{
			get { return syncTimer.Enabled; }
			set { syncTimer.Enabled = value; }
		}

		/// <summary>
		/// In milliseconds: 7 minutes in the interval box become 420000.
		/// </summary>
		public int TimerInterval
		{
			get { return syncTimer.Interval; }
			set { syncTimer.Interval = value; }
		}

		public bool IgnoreReplyTweeets
		{
			get { return ignoreRepliesCheckBox.Checked; }
			set { ignoreRepliesCheckBox.Checked = value; }
		}

		public bool IsAutostartable
		{
			get { return autostartCheckBox.Checked; }
			set { autostartCheckBox.Checked = value; }
		}

		public void ShowContextStripMenu()
		{
			// The menu is not attached to the tray icon, so it is shown by hand at the mouse
			// position.
			trayMenu.Show(Cursor.Position);
		}

		public void ClearLog()
		{
			logListBox.Items.Clear();
		}

		public void AddLogRecord(SyncReportProgress syncReportProgress)
		{
			// The record object itself is stored; logListBox_DrawItem casts items back to
			// SyncReportProgress, so nothing else may be added.
			logListBox.Items.Add(syncReportProgress);
		}

		public void ShowBaloonTip(string tipTitle, string tipText, ToolTipIcon icon)
		{
			notifyIcon.BalloonTipTitle = tipTitle;
			notifyIcon.BalloonTipText = tipText;
			notifyIcon.BalloonTipIcon = icon;
			// Asks for a 5000 ms timeout.
			notifyIcon.ShowBalloonTip(5000);
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			Controller.Initialized();

			// Hooked after Initialized, so that showing the saved settings is not taken for an edit.
			timerCheckBox.CheckedChanged += TimerSettings_Changed;
			intervalTextBox.TextChanged += TimerSettings_Changed;
			autostartCheckBox.CheckedChanged += autostartCheckBox_CheckedChanged;
		}

		private void TimerSettings_Changed(object sender, EventArgs e)
		{
			Controller.TimerSettingsWereChanged();
		}

		private void autostartCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Controller.SetAutostart();
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Controller.Closing decides: a true result keeps the window open.
			e.Cancel = Controller.Closing(e.CloseReason);
		}

		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			Controller.Closed();
		}

		private void Form1_Resize(object sender, EventArgs e)
		{
			Controller.Resized();
		}

		private void syncTimer_Tick(object sender, EventArgs e)
		{
			Controller.TimerTriggered();
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			Controller.ImportButtonClicked();
		}

		private void showLogButton_Click(object sender, EventArgs e)
		{
			Controller.ShowLog();
		}

		private void about_Click(object sender, EventArgs e)
		{
			Controller.About();
		}

		private void openHideMenuItem_Click(object sender, EventArgs e)
		{
			Controller.HideOrRestoreInTray();
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Controller.ExplicitExit();
		}

		private void trayMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Controller.SetOpenHideMenuText();
		}

		private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
		{
			Controller.NotifyIconMouseCliked(e.Button);
		}

		private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Controller.NotifyIconMouseDoubleCliked(e.Button);
		}

		private void logListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when the box is asked to draw with no item, for example focus on an
			// empty list; only the background is drawn then.
			if (e.Index >= 0)
			{
				var record = (SyncReportProgress)logListBox.Items[e.Index];
				// One brush per item in its record's colour, disposed right after drawing.
				using (var brush = new SolidBrush(record.Color))
				{
					e.Graphics.DrawString(record.Message, e.Font, brush, e.Bounds);
				}
			}
		}
	}
}
