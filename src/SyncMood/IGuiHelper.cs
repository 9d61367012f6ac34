/*
 * Groups GUI-side operations behind one interface: an init step, the log file name, error and
 * yes/no message boxes, opening URLs and starting processes.
 */
using System;

namespace SyncMood
{
    /// <summary>
    /// helper methods for GUI components
    /// </summary>
    public interface IGuiHelper
    {
        void Init();

        string GetLogFilename();

        void ShowErrorMessageBox(string message);

        bool ShowQuestionYesNoMessageBox(string message);

        void OpenUrl(Uri uri);

        void OpenUrl(string url);

        void StartProcess(string processName, string arguments);
    }
}
