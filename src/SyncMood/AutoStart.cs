using System;
using System.IO;
using System.Linq;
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
        /// The registry value must equal this exact path, or start with it and a space before the
        /// parameters, for autostart to count as enabled.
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
                // Rewrites the entry, path and these parameters, only when autostart is already on.
                if (EnabledThroughRegistry)
                    SetRegKey();
            }
        }

        public void SetCurrentCommandLine()
        {
            // The first argument is the program itself, which SetRegKey writes already.
            CommandlineParameters = String.Join(" ", Environment.GetCommandLineArgs().Skip(1));
        }

        private void SetRegKey()
        {
            using (var startupDir = GetStartupRegistryDir())
                startupDir.SetValue(regkeyname,
                    commandlineparams == null ? applicationPath : applicationPath + " " + commandlineparams);
        }

        private void DeleteKey()
        {
            // DeleteValue throws if the value is missing, so callers check EnabledThroughRegistry
            // first.
            using (var startupDir = GetStartupRegistryDir())
                startupDir.DeleteValue(regkeyname);
        }

        public bool EnabledThroughRegistry
        {
            get
            {
                object value;
                using (var startupDir = GetStartupRegistryDir())
                    value = startupDir.GetValue(regkeyname);
                if (value == null)
                    return false;
                var valueStr = value as string;
                // An entry pointing to another copy or path, or holding a non-string, reads as
                // disabled, and setting true then overwrites it.
                return valueStr == applicationPath
                       || (valueStr != null && valueStr.StartsWith(applicationPath + " ", StringComparison.Ordinal));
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
            // CreateSubKey opens the per-user Run key, creating it if needed; callers dispose the
            // returned key.
            return Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
        }
    }
}
