using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net.Config;
using SyncMood;

namespace SyncMood.Tests
{
    /// <summary>
    /// SyncMood started as Program.Main starts it, on a UI thread of its own, with its settings,
    /// log and the Skype stand-in's mood file in a temporary folder. The Twitter stand-in serves
    /// posts from the folder named by TWITTER_STUB_POSTS.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "syncmood-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string MoodFile = Path.Combine(Folder, "mood.txt");
        public static readonly string ConfigFolder = Path.Combine(Folder, "config");

        /// <summary>
        /// One UI thread for all tests: Mono posts every WinForms synchronization context's work
        /// to the first thread that made one.
        /// </summary>
        private static readonly SynchronizationContext ui;

        private readonly ManualResetEvent closed = new ManualResetEvent(false);

        static RunningProgram()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
            Environment.SetEnvironmentVariable("SKYPE_STUB_MOOD_FILE", MoodFile);
            XmlConfigurator.Configure();

            var started = new ManualResetEvent(false);
            SynchronizationContext context = null;
            var thread = new Thread(() =>
            {
                new Control().CreateControl();
                context = SynchronizationContext.Current;
                started.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            started.WaitOne();
            ui = context;
        }

        /// <summary>
        /// Saves the settings that the program finds at its start, then starts it as Program.Main does.
        /// </summary>
        public RunningProgram(UserSettings saved)
        {
            new UserSettingsManager("SyncMood").Save(saved);
            ui.Send(delegate
            {
                IocContainer.Default.GuiHelper.Init();
                Form = IocContainer.Default.CreateForm();
                Form.FormClosed += delegate { closed.Set(); };
                Form.Show();
            }, null);
        }

        public Form1 Form { get; private set; }

        public bool WaitForExit()
        {
            return closed.WaitOne(20000);
        }

        public static string Mood
        {
            get { return File.Exists(MoodFile) ? File.ReadAllText(MoodFile) : null; }
            set { File.WriteAllText(MoodFile, value); }
        }

        /// <summary>
        /// Writes the posts of a user for the Twitter stand-in, newest first.
        /// </summary>
        public static void Posts(string user, params string[] newestFirst)
        {
            var folder = Environment.GetEnvironmentVariable("TWITTER_STUB_POSTS");
            if (string.IsNullOrEmpty(folder))
            {
                throw new InvalidOperationException("TWITTER_STUB_POSTS must name the Twitter stand-in's folder");
            }

            File.WriteAllLines(Path.Combine(folder, user), newestFirst);
        }

        public static UserSettings Saved(string user, bool timer = false)
        {
            return new UserSettings { TwitterUsername = user, TimerEnabled = timer, IgnoreReplyTweeets = true };
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            for (var end = DateTime.Now.AddSeconds(20); !condition(); Thread.Sleep(50))
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Waited in vain for: " + what);
                }
            }
        }

        public T Ui<T>(Func<Form1, T> read)
        {
            T result = default(T);
            ui.Send(delegate { result = read(Form); }, null);
            return result;
        }

        public void Ui(Action<Form1> act)
        {
            ui.Send(delegate { act(Form); }, null);
        }

        public string[] Log
        {
            get { return Ui(f => f.logListBox.Items.Cast<SyncReportProgress>().Select(r => r.Message).ToArray()); }
        }

        public void WaitForLog(string text)
        {
            WaitFor(() => Log.Any(line => line.Contains(text)), "log line " + text);
        }

        public void Dispose()
        {
            if (!closed.WaitOne(0))
            {
                Ui(f => f.Controller.ExplicitExit());
            }
        }
    }
}
