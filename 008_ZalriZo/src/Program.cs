using System;
using System.Windows.Forms;

/// <summary>
/// The program's start: the theme, the user settings and the state objects the hub hands out, the
/// splash, a project file given as the first argument, then the main window.
/// </summary>
internal static class Program
{
	[STAThread]
	internal static void Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		// An exception out of a handler is shown in the host's error dialog and the program goes
		// on; Abort ends it. The dialog is posted, as Mono ends the program on an exception
		// raised while a ThreadException handler still runs; Mono's event is shared by all
		// threads, so the handler is removed again when the program's run ends.
		System.Threading.ThreadExceptionEventHandler showError = (sender, e) => System.Threading.SynchronizationContext.Current.Post(state =>
		{
			using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
			{
				if (dialog.ShowDialog() == DialogResult.Abort)
					Application.Exit();
			}
		}, null);
		Application.ThreadException += showError;

		ThemeSetup.InitializeTheme();
		AppState2.Session = Settings2.Create();
		AppState2.Tracker = new AppState();
		AppState2.Config = new WindowManager();

		SplashForm.ShowSplash();

		if (args.Length > 0)
		{
			MainForm.StartupFile = args[0];
		}

		Application.Run(new MainForm());
		Application.ThreadException -= showError;
	}
}
