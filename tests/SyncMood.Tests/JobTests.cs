/*
 * End-to-end tests that run SyncMood's form and controller through RunningProgram and drive them
 * as a user would. Posts sets the posts a user's timeline serves, newest first, and Mood reads the
 * current Skype mood. WaitFor waits for work done off the UI thread, and program.Ui runs a step on
 * the form's thread and returns its value. The tests share process-wide state, such as PATH, the
 * registry Run value and the settings folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using Xunit;
using static SyncMood.Tests.RunningProgram;

namespace SyncMood.Tests
{
    /// <summary>
    /// One test a job of the program, through the form and controller that the program creates.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_ShowsSavedSettingsGoesToTrayAndSyncsAtOnce()
        {
            Posts("start_user", "Fresh post at start");
            var saved = new UserSettings { TwitterUsername = "start_user", IgnoreReplyTweeets = false, TimerEnabled = true, TimerIntervalInMinutes = 7 };

            using (var program = new RunningProgram(saved))
            {
                // The first sync starts by itself at launch and runs off the UI thread, so it is
                // awaited before the settings are checked.
                WaitFor(() => Mood == "Fresh post at start", "the first sync");
                Assert.Equal("start_user", program.Ui(f => f.TwitterUsername));
                Assert.False(program.Ui(f => f.IgnoreReplyTweeets));
                Assert.Equal("7", program.Ui(f => f.TimerIntervalSetting));
                Assert.True(program.Ui(f => f.TimerEnabled));
                // The saved 7 minutes reach the timer as 7 * 60000 = 420000 ms.
                Assert.Equal(7 * 60000, program.Ui(f => f.TimerInterval));
                // With a saved user name, the program starts hidden in the tray.
                Assert.False(program.Ui(f => f.Visible));
            }
        }

        [Fact]
        public void UpdateButton_WritesNewestPostAndShowsBalloon()
        {
            Posts("button_user", "Newest post", "Older post");

            // Saved("") has no user name; the window then opens shown, as the tray test below
            // expects.
            using (var program = new RunningProgram(Saved("")))
            {
                program.Ui(f => f.usernameTextBox.Text = "button_user");
                // PerformClick runs updateButton_Click, which reaches MoodUpdater on a worker
                // thread.
                program.Ui(f => f.updateButton.PerformClick());

                WaitFor(() => Mood == "Newest post", "the mood update");
                program.WaitForLog("Skype mood was updated: Newest post");
                // The mood, the log line and the balloon come at different moments, so each is
                // awaited on its own.
                WaitFor(() => program.Ui(f => f.notifyIcon.BalloonTipText) == "Skype mood was updated.", "the balloon");
            }
        }

        [Fact]
        public void UpdateButton_UnknownUserGivesRedLogLineAndErrorBalloon()
        {
            // There is no Posts call, so the served timeline answers 404 for this name.
            // TwitterHelper turns that into InvalidTwitterNameException, and MoodUpdater logs it
            // as an error.
            using (var program = new RunningProgram(Saved("")))
            {
                program.Ui(f => f.usernameTextBox.Text = "nobody_here");
                program.Ui(f => f.updateButton.PerformClick());

                // The form's log prefixes error records with "ERROR: ".
                program.WaitForLog("ERROR: Skype mood was not updated: Unknown Twitter user: nobody_here");
                // Error records are drawn in red.
                Assert.Equal(Color.Red, program.Ui(f => f.logListBox.Items.Cast<SyncReportProgress>().Last().Color));
                WaitFor(() => program.Ui(f => f.notifyIcon.BalloonTipIcon) == ToolTipIcon.Error, "the error balloon");
                Assert.Equal("Error during Skype mood update.", program.Ui(f => f.notifyIcon.BalloonTipText));
            }
        }

        [Fact]
        public void Timer_TickPushesNewPost()
        {
            Posts("timer_user", "First post");

            using (var program = new RunningProgram(Saved("")))
            {
                program.Ui(f => f.usernameTextBox.Text = "timer_user");
                program.Ui(f => f.timerCheckBox.Checked = true);
                // Each edit fires TimerSettings_Changed, so the controller recomputes the timer: 3
                // minutes become 180000 ms.
                program.Ui(f => f.intervalTextBox.Text = "3");
                Assert.True(program.Ui(f => f.TimerEnabled));
                Assert.Equal(3 * 60000, program.Ui(f => f.TimerInterval));

                // Ticks every 100 ms instead of every 3 minutes.
                program.Ui(f => f.syncTimer.Interval = 100);
                WaitFor(() => Mood == "First post", "the first tick");
                // The new newest post differs from PreviosTweet, so the next tick writes it.
                Posts("timer_user", "Second post", "First post");
                WaitFor(() => Mood == "Second post", "a tick with the new post");
            }
        }

        [Fact]
        public void TimerSettings_UnparsableIntervalFallsBackToFiveAndZeroOrUncheckedDisables()
        {
            using (var program = new RunningProgram(Saved("", timer: true)))
            {
                // Unparsable text falls back to 5 minutes, 300000 ms, and leaves the timer on.
                program.Ui(f => f.intervalTextBox.Text = "soon");
                Assert.True(program.Ui(f => f.TimerEnabled));
                Assert.Equal(5 * 60000, program.Ui(f => f.TimerInterval));

                // An interval of 0 turns the timer off, though the box stays checked.
                program.Ui(f => f.intervalTextBox.Text = "0");
                Assert.False(program.Ui(f => f.TimerEnabled));

                program.Ui(f => f.intervalTextBox.Text = "2");
                // Unchecking turns the timer off even with a valid interval of 2.
                program.Ui(f => f.timerCheckBox.Checked = false);
                Assert.False(program.Ui(f => f.TimerEnabled));
            }
        }

        [Fact]
        public void Settings_AreSavedOnCloseAndShownAtNextStart()
        {
            Posts("settings_user", "Post to keep");
            using (var program = new RunningProgram(Saved("")))
            {
                // All edits and the click go in one UI-thread step.
                program.Ui(f =>
                {
                    f.usernameTextBox.Text = "settings_user";
                    f.ignoreRepliesCheckBox.Checked = false;
                    f.timerCheckBox.Checked = true;
                    f.intervalTextBox.Text = "12";
                    f.updateButton.PerformClick();
                });
                program.WaitForLog("Skype mood was updated: Post to keep");
                // Exiting through the tray menu saves the settings; WaitForExit is true once the
                // program has ended in time.
                program.Ui(f => f.exitMenuItem.PerformClick());
                Assert.True(program.WaitForExit());
            }

            var file = Path.Combine(ConfigFolder, "SyncMood", "Tweet2SkypeMoodSettings.xml");
            // The written post is saved as well, under PreviosMood.
            Assert.Contains("<PreviosMood>Post to keep</PreviosMood>", File.ReadAllText(file));
            // Loaded from the file just written, not from Saved, so the second start shows what
            // the first one stored.
            using (var program = new RunningProgram(new UserSettingsManager("SyncMood").Load()))
            {
                Assert.Equal("settings_user", program.Ui(f => f.TwitterUsername));
                Assert.False(program.Ui(f => f.IgnoreReplyTweeets));
                Assert.True(program.Ui(f => f.TimerEnabledSetting));
                Assert.Equal("12", program.Ui(f => f.TimerIntervalSetting));
            }
        }

        [Fact]
        public void Tray_DoubleClickAndMenuHideAndShowTheWindow()
        {
            using (var program = new RunningProgram(Saved("")))
            {
                Assert.True(program.Ui(f => f.Visible));
                // Calls what the tray icon's double-click handler calls; hiding clears Visible.
                program.Ui(f => f.Controller.NotifyIconMouseDoubleCliked(MouseButtons.Left));
                Assert.False(program.Ui(f => f.Visible));

                // Normally run by trayMenu_Opening: a hidden window gives "Open", a shown one
                // "Hide".
                program.Ui(f => f.Controller.SetOpenHideMenuText());
                Assert.Equal("Open", program.Ui(f => f.openHideMenuItem.Text));
                program.Ui(f => f.openHideMenuItem.PerformClick());
                Assert.True(program.Ui(f => f.Visible));
                program.Ui(f => f.Controller.SetOpenHideMenuText());
                Assert.Equal("Hide", program.Ui(f => f.openHideMenuItem.Text));

                program.Ui(f => f.exitMenuItem.PerformClick());
                Assert.True(program.WaitForExit());
            }
        }

        [Fact]
        public void Autostart_CheckBoxWritesAndRemovesRunValue()
        {
            using (var program = new RunningProgram(Saved("")))
            {
                // A fresh key each read: under Mono a key handle goes stale once another handle to
                // the same key is disposed.
                Func<object> runValue = () => { using (var run = AutoStart.GetStartupRegistryDir()) return run.GetValue("SyncMood"); };
                // Checking the box writes a Run value named SyncMood that holds the executable
                // path.
                program.Ui(f => f.autostartCheckBox.Checked = true);
                Assert.Equal(Application.ExecutablePath, runValue());
                // A separate AutoStart instance changes the stored value, so the setting lives in
                // the registry rather than in any one object. Its parameters follow the path after
                // a space.
                new AutoStart().CommandlineParameters = "/hidden";
                Assert.Equal(Application.ExecutablePath + " /hidden", runValue());

                program.Ui(f => f.autostartCheckBox.Checked = false);
                // Unchecking removes the value entirely.
                Assert.Null(runValue());
            }
        }

        [Fact]
        public void ShowLog_OpensLogFileInNotepad()
        {
            using (var program = new RunningProgram(Saved("")))
            {
                // Set up before the click, so starting notepad.exe finds the recording script
                // first on PATH.
                var started = RecordStartsOf("notepad.exe");
                program.Ui(f => f.showLogButton.PerformClick());

                WaitFor(() => File.Exists(started), "notepad.exe");
                // The log file lies under ConfigFolder/SyncMood.
                Assert.Equal(Path.Combine(ConfigFolder, "SyncMood", "SyncMood.log"), File.ReadAllText(started).Trim());
            }
        }

        [Fact]
        public void About_OpensProductPage()
        {
            using (var program = new RunningProgram(Saved("")))
            {
                // On this system the About link is opened through xdg-open.
                var started = RecordStartsOf("xdg-open");
                program.Ui(f => f.aboutButton.PerformClick());

                WaitFor(() => File.Exists(started), "the URL handler");
                Assert.Equal("http://www.product.example/SyncMood", File.ReadAllText(started).Trim());
            }
        }

        [Fact]
        public void FormLog_ShowsPublicLogInColours()
        {
            using (var program = new RunningProgram(Saved("")))
            {
                var publicLog = LogManager.GetLogger("PublicLog.Tests");
                publicLog.Info("an info");
                publicLog.Warn("a warning");
                publicLog.Error("an error");
                // Loggers outside "PublicLog" never reach the form's list.
                LogManager.GetLogger("Elsewhere").Error("not public");

                // The error is logged last, so once it shows, the other two should already be in
                // the list.
                program.WaitForLog("ERROR: an error");
                var records = program.Ui(f => f.logListBox.Items.Cast<SyncReportProgress>().ToDictionary(r => r.Message, r => r.Color));
                // Info is black, a warning dark blue, and an error red with its prefix.
                Assert.Equal(Color.Black, records["an info"]);
                Assert.Equal(Color.DarkBlue, records["a warning"]);
                Assert.Equal(Color.Red, records["ERROR: an error"]);
                Assert.DoesNotContain(records.Keys, m => m.Contains("not public"));
            }
        }

        [Fact]
        public void OneCopy_SecondStartShowsRunningCopyAndShutdownClosesIt()
        {
            Posts("copy_user", "Post of the running copy");
            using (var program = new RunningProgram(Saved("copy_user")))
            {
                Assert.False(program.Ui(f => f.Visible));

                // A second start finds the running copy, makes it show its window and exits with
                // 0.
                Assert.Equal(0, RunSyncMood(""));
                WaitFor(() => program.Ui(f => f.Visible), "the running copy's window");

                // /shutdown makes the running copy exit.
                Assert.Equal(0, RunSyncMood("/shutdown"));
                Assert.True(program.WaitForExit());
            }
        }

        private static int RunSyncMood(string arguments)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncMood.exe");
            // The executable path is quoted in case it holds spaces; with UseShellExecute false,
            // mono is started directly.
            using (var copy = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false }))
            {
                // Each copy gets 20 s before the test fails.
                Assert.True(copy.WaitForExit(20000), "SyncMood " + arguments + " did not exit");
                return copy.ExitCode;
            }
        }

        /// <summary>
        /// Puts a program of this name first on PATH that records its arguments in the returned file.
        /// </summary>
        private static string RecordStartsOf(string program)
        {
            var bin = Path.Combine(Folder, "bin-" + program);
            var record = Path.Combine(Folder, program + ".args");
            Directory.CreateDirectory(bin);
            // The script writes to a .tmp file and then renames it, so a File.Exists check never
            // sees half-written arguments.
            File.WriteAllText(Path.Combine(bin, program), "#!/bin/sh\necho \"$@\" > \"" + record + ".tmp\" && mv \"" + record + ".tmp\" \"" + record + "\"\n");
            // The script runs only once it is executable.
            Process.Start("chmod", "+x \"" + Path.Combine(bin, program) + "\"").WaitForExit();
            // Prepended so it wins over the real program; the change holds for the rest of this
            // test process.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return record;
        }
    }
}
