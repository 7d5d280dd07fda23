using System.Windows.Forms;

/// <summary>
/// The rest of the global hub: the user settings store, the open project under the name other
/// screens use for it, and the guide line shown while a tool waits for input.
/// </summary>
internal static partial class AppState2
{
	private static Settings2 bft;

	private static readonly ToolStrip bfz;

	private static SettingsStore appConfig;

	private static readonly GuideText guide = new GuideText();

	/// <summary>
	/// The per-user settings file (TelneTo's store), opened on first use.
	/// </summary>
	internal static SettingsStore AppConfig
	{
		get
		{
			if (appConfig == null)
			{
				appConfig = SettingsStore.OpenDefault();
			}
			return appConfig;
		}
		set
		{
			appConfig = value;
		}
	}

	/// <summary>
	/// The open project's session; the same object as Locale.
	/// </summary>
	internal static ProjectSession AppPaths
	{
		get
		{
			return Locale;
		}
	}

	internal static GuideText Guide
	{
		get
		{
			return guide;
		}
	}
}
