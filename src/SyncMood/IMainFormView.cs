/*
 * Describes the main window as the controller sees it: window state, taskbar and tray-icon
 * visibility, the context menu, balloon tips, the log list, the settings fields and the timer.
 * Close, Activate, Visible, Focused, WindowState and ShowInTaskbar match members that a WinForms
 * Form already has, so a Form can meet them directly.
 */
using System.Windows.Forms;

namespace SyncMood
{
    /// <summary>
    /// main form view
    /// </summary>
    public interface IMainFormView
    {
        void Close();

        FormWindowState WindowState
        {
            get;
            set;
        }

        string OpenOrHideItemText
        {
            get;
            set;
        }

        bool Visible
        {
            get;
            set;
        }

        bool Focused
        {
            get;
        }

        bool ShowInTaskbar
        {
            get;
            set;
        }

        bool NotifyIconVisible
        {
            get;
            set;
        }

        string TwitterUsername
        {
            get;
            set;
        }

        /// <summary>
        /// Back-reference to the controller, so the view and MainFormController each hold the
        /// other.
        /// </summary>
        MainFormController Controller
        {
            get;
            set;
        }

        bool TimerEnabledSetting
        {
            get;
            set;
        }

        /// <summary>
        /// Text, while TimerInterval is an int, so moving a value between the two needs a
        /// conversion.
        /// </summary>
        string TimerIntervalSetting
        {
            get;
            set;
        }

        bool TimerEnabled
        {
            get;
            set;
        }

        int TimerInterval
        {
            get;
            set;
        }

        void Activate();

        void ShowContextStripMenu();

        void ClearLog();

        void AddLogRecord(SyncReportProgress syncReportProgress);

        void ShowBaloonTip(string tipTitle, string tipText, ToolTipIcon icon);

        bool IgnoreReplyTweeets
        {
            get;
            set;
        }

        bool IsAutostartable
        {
            get;
            set;
        }
    }
}
