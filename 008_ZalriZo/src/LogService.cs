/// <summary>
/// The main window's session in the user settings store: SaveAll keeps the open project under the
/// session's caption (the default session when null) when the program ends, Load opens the
/// project a session kept, and SetCaption names the session the program runs under.
/// </summary>
internal static class LogService
{
	private const string CaptionKey = @"Session\Caption";

	private static string Key(string caption, int index)
	{
		return @"Session\" + (caption ?? string.Empty) + @"\Project" + index;
	}

	internal static void Load(SettingsStore store, int index, string caption)
	{
		string path = store.GetString(Key(caption, index), string.Empty);
		if (System.IO.File.Exists(path))
		{
			ProjectFileDialogs.OpenProject(null, path);
		}
	}

	internal static void SetCaption(SettingsStore store, string caption)
	{
		store.SetValue(CaptionKey, caption ?? string.Empty);
	}

	internal static void SaveAll(SettingsStore store, string caption)
	{
		store.SetValue(Key(caption, 0), AppState2.Locale.ProjectFile ?? string.Empty);
		store.Save();
	}
}
