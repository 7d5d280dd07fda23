using System.Reflection;
using ZalriZo.Properties;

/// <summary>
/// The update check the main window runs on WM_CHECK_UPDATE: it tells the user which version is
/// running (no update address is known to the program).
/// </summary>
internal static class UpdateChecker
{
	internal static void StartUpdateCheck()
	{
		System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
		MessageHelper.ShowInfo(new[] { Resources.PelbedorTdotVer + version.Major + Resources.gjq + version.Minor + Resources.gjq + version.Build });
	}
}
