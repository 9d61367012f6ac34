namespace SyncMood
{
	/// <summary>
	/// Inversion of control container, simple implementation
	/// </summary>
	public class IocContainer
	{
		private static IocContainer iocContainer;

		private static readonly object lockObject = new object();

		private GuiHelper guiHelper;

		private readonly ISettingsHelper settingsHelper;

		/// <summary>
		/// Private constructor used for singleton
		/// </summary>
		private IocContainer()
		{
			// The settings helper must exist before GuiHelper, which keeps a reference to this
			// same instance.
			settingsHelper = new SettingsHelper();
			GuiHelper = new GuiHelper(settingsHelper);
		}

		/// <summary>
		/// Instance of container (singleton)
		/// </summary>
		public static IocContainer Default
		{
			get
			{
				// Locking on every read keeps two threads from building two containers; the first
				// caller pays for construction.
				lock (lockObject)
				{
					if (iocContainer == null)
					{
						iocContainer = new IocContainer();
					}

					return iocContainer;
				}
			}
		}

		/// <summary>
		/// Factory for creating Form1 with all required members.
		/// </summary>
		/// <returns>Instance of Form1</returns>
		public Form1 CreateForm()
		{
			var form = new Form1();

			// Each form gets its own updater, while settings and GUI helper are shared through the
			// container.
			var moodUpdater = new MoodUpdater(new TwitterHelper(), new SkypeHelper());

			var autostart = new AutoStart();

			var mainFormController = new MainFormController(form, settingsHelper, moodUpdater, GuiHelper, autostart);

			// The controller is attached after construction, so the form must not call it from its
			// own constructor.
			form.Controller = mainFormController;

			return form;
		}

		/// <summary>
		/// An instance of <see cref="GuiHelper"/>.
		/// </summary>
		public GuiHelper GuiHelper
		{
			get
			{
				return guiHelper;
			}

			set
			{
				guiHelper = value;
			}
		}
	}
}
