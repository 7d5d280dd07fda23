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
		// An exception out of a handler is shown in the error dialog and the program goes on.
		Application.ThreadException += TelneTo.UI.ErrorDialog.Show;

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
		Application.ThreadException -= TelneTo.UI.ErrorDialog.Show;
	}
}
