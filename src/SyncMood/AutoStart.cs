using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;

namespace SyncMood
{
    public class AutoStart : IAutoStart
    {
        #region Fields

        private static readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The registry value must equal this exact path for autostart to count as enabled.
        /// </summary>
        public readonly string applicationPath;

        private readonly string regkeyname;
        private string commandlineparams;

        #endregion

        public AutoStart()
        {
            applicationPath = Application.ExecutablePath;
            regkeyname = Application.ProductName;

            var file = new FileInfo(applicationPath);
            // A missing executable is only logged; the object is still built.
            if (!file.Exists)
                log.Error(applicationPath + " Does not exist!");
        }

        public string CommandlineParameters
        {
            get { return commandlineparams; }
            set
            {
                // Throws on null; blank text is stored as null.
                if (value.Trim().Length == 0)
                    value = null;
                commandlineparams = value;
                // Rewrites the entry only when autostart is already on, yet SetRegKey writes just
                // the path and never these parameters.
                if (EnabledThroughRegistry)
                    SetRegKey();
            }
        }

        public void SetCurrentCommandLine()
        {
            CommandlineParameters = String.Join(" ", Environment.GetCommandLineArgs());
        }

        private void SetRegKey()
        {
            var startupDir = GetStartupRegistryDir();
            startupDir.SetValue(regkeyname, applicationPath);
        }

        private void DeleteKey()
        {
            var startupDir = GetStartupRegistryDir();
            // DeleteValue throws if the value is missing, so callers check EnabledThroughRegistry
            // first.
            startupDir.DeleteValue(regkeyname);
        }

        public bool EnabledThroughRegistry
        {
            get
            {
                var startupDir = GetStartupRegistryDir();
                var value = startupDir.GetValue(regkeyname);
                if (value == null)
                    return false;
                var valueStr = value as string;
                // An entry pointing to another copy or path, or holding a non-string, reads as
                // disabled, and setting true then overwrites it.
                return valueStr == applicationPath;
            }
            set
            {
                if (value == EnabledThroughRegistry)
                    return;
                if (value)
                    SetRegKey();
                else
                    DeleteKey();
            }
        }

        public static RegistryKey GetStartupRegistryDir()
        {
            // CreateSubKey opens the per-user Run key, creating it if needed; the returned key is
            // never disposed.
            return Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
        }
    }
}
