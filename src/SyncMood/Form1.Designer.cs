namespace SyncMood
{
	partial class Form1
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.usernameLabel = new System.Windows.Forms.Label();
			this.usernameTextBox = new System.Windows.Forms.TextBox();
			this.ignoreRepliesCheckBox = new System.Windows.Forms.CheckBox();
			this.timerCheckBox = new System.Windows.Forms.CheckBox();
			this.intervalTextBox = new System.Windows.Forms.TextBox();
			this.minutesLabel = new System.Windows.Forms.Label();
			this.autostartCheckBox = new System.Windows.Forms.CheckBox();
			this.updateButton = new System.Windows.Forms.Button();
			this.showLogButton = new System.Windows.Forms.Button();
			this.aboutButton = new System.Windows.Forms.Button();
			this.logListBox = new System.Windows.Forms.ListBox();
			this.syncTimer = new System.Windows.Forms.Timer(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// usernameLabel
			// 
			this.usernameLabel.AutoSize = true;
			this.usernameLabel.Location = new System.Drawing.Point(12, 15);
			this.usernameLabel.Name = "usernameLabel";
			this.usernameLabel.Text = "Twitter user name:";
			// 
			// usernameTextBox
			// 
			this.usernameTextBox.Location = new System.Drawing.Point(130, 12);
			this.usernameTextBox.Name = "usernameTextBox";
			this.usernameTextBox.Size = new System.Drawing.Size(180, 20);
			// 
			// ignoreRepliesCheckBox
			// 
			this.ignoreRepliesCheckBox.AutoSize = true;
			this.ignoreRepliesCheckBox.Location = new System.Drawing.Point(15, 42);
			this.ignoreRepliesCheckBox.Name = "ignoreRepliesCheckBox";
			this.ignoreRepliesCheckBox.Text = "Ignore replies";
			// 
			// timerCheckBox
			// 
			this.timerCheckBox.AutoSize = true;
			this.timerCheckBox.Location = new System.Drawing.Point(15, 68);
			this.timerCheckBox.Name = "timerCheckBox";
			this.timerCheckBox.Text = "Update every";
			// 
			// intervalTextBox
			// 
			this.intervalTextBox.Location = new System.Drawing.Point(130, 66);
			this.intervalTextBox.Name = "intervalTextBox";
			this.intervalTextBox.Size = new System.Drawing.Size(40, 20);
			// 
			// minutesLabel
			// 
			this.minutesLabel.AutoSize = true;
			this.minutesLabel.Location = new System.Drawing.Point(176, 69);
			this.minutesLabel.Name = "minutesLabel";
			this.minutesLabel.Text = "minutes";
			// 
			// autostartCheckBox
			// 
			this.autostartCheckBox.AutoSize = true;
			this.autostartCheckBox.Location = new System.Drawing.Point(15, 94);
			this.autostartCheckBox.Name = "autostartCheckBox";
			this.autostartCheckBox.Text = "Start at logon";
			// 
			// updateButton
			// 
			this.updateButton.Location = new System.Drawing.Point(12, 122);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(130, 25);
			this.updateButton.Text = "Update mood now";
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// showLogButton
			// 
			this.showLogButton.Location = new System.Drawing.Point(148, 122);
			this.showLogButton.Name = "showLogButton";
			this.showLogButton.Size = new System.Drawing.Size(80, 25);
			this.showLogButton.Text = "Show log";
			this.showLogButton.Click += new System.EventHandler(this.showLogButton_Click);
			// 
			// aboutButton
			// 
			this.aboutButton.Location = new System.Drawing.Point(234, 122);
			this.aboutButton.Name = "aboutButton";
			this.aboutButton.Size = new System.Drawing.Size(76, 25);
			this.aboutButton.Text = "About";
			this.aboutButton.Click += new System.EventHandler(this.about_Click);
			// 
			// logListBox
			// 
			this.logListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.logListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.logListBox.ItemHeight = 16;
			this.logListBox.Location = new System.Drawing.Point(12, 156);
			this.logListBox.Name = "logListBox";
			this.logListBox.Size = new System.Drawing.Size(396, 186);
			this.logListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.logListBox_DrawItem);
			// 
			// syncTimer
			// 
			this.syncTimer.Tick += new System.EventHandler(this.syncTimer_Tick);
			// 
			// notifyIcon
			// 
			this.notifyIcon.Text = "SyncMood";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
			this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
			// 
			// trayMenu
			// 
			this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openHideMenuItem,
			this.aboutMenuItem,
			this.exitMenuItem});
			this.trayMenu.Name = "trayMenu";
			this.trayMenu.Opening += new System.ComponentModel.CancelEventHandler(this.trayMenu_Opening);
			// 
			// openHideMenuItem
			// 
			this.openHideMenuItem.Name = "openHideMenuItem";
			this.openHideMenuItem.Text = "Open";
			this.openHideMenuItem.Click += new System.EventHandler(this.openHideMenuItem_Click);
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Name = "aboutMenuItem";
			this.aboutMenuItem.Text = "About";
			this.aboutMenuItem.Click += new System.EventHandler(this.about_Click);
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(420, 354);
			this.Controls.Add(this.usernameLabel);
			this.Controls.Add(this.usernameTextBox);
			this.Controls.Add(this.ignoreRepliesCheckBox);
			this.Controls.Add(this.timerCheckBox);
			this.Controls.Add(this.intervalTextBox);
			this.Controls.Add(this.minutesLabel);
			this.Controls.Add(this.autostartCheckBox);
			this.Controls.Add(this.updateButton);
			this.Controls.Add(this.showLogButton);
			this.Controls.Add(this.aboutButton);
			this.Controls.Add(this.logListBox);
			this.Name = "Form1";
			this.Text = "SyncMood";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.trayMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label usernameLabel;
		internal System.Windows.Forms.TextBox usernameTextBox;
		internal System.Windows.Forms.CheckBox ignoreRepliesCheckBox;
		internal System.Windows.Forms.CheckBox timerCheckBox;
		internal System.Windows.Forms.TextBox intervalTextBox;
		private System.Windows.Forms.Label minutesLabel;
		internal System.Windows.Forms.CheckBox autostartCheckBox;
		internal System.Windows.Forms.Button updateButton;
		internal System.Windows.Forms.Button showLogButton;
		internal System.Windows.Forms.Button aboutButton;
		internal System.Windows.Forms.ListBox logListBox;
		internal System.Windows.Forms.Timer syncTimer;
		internal System.Windows.Forms.NotifyIcon notifyIcon;
		internal System.Windows.Forms.ContextMenuStrip trayMenu;
		internal System.Windows.Forms.ToolStripMenuItem openHideMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem exitMenuItem;
	}
}
