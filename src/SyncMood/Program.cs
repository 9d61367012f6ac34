using System;
using System.Windows.Forms;
using log4net.Config;

namespace SyncMood
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application. "/shutdown" asks the running copy to exit.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			XmlConfigurator.Configure();

			if (args.Length > 0 && string.Equals(args[0], "/shutdown", StringComparison.OrdinalIgnoreCase))
			{
				WindowMessagingHelper.SendMessageShutdown();
				return;
			}

			// One copy only: a running copy shows its window instead.
			if (WindowMessagingHelper.SendMessageShowWindow())
			{
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Init loads the settings, which the form's controller reads when it is created.
			IocContainer.Default.GuiHelper.Init();
			Application.Run(IocContainer.Default.CreateForm());
		}
	}
}
