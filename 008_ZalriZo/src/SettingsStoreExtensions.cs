using System.Windows.Forms;
using TelneTo.Document;

/// <summary>
/// The calls the program makes on AppState2.AppConfig, carried out by TelneTo's SettingsStore: a
/// section's attributed properties at one save level, read from or written to the store's file.
/// </summary>
internal static class SettingsStoreExtensions
{
    internal static void LoadSettings(this SettingsStore store, string section, MSettingSaveLevels level, object settings)
    {
        store.LoadPropertiesAt(section, level, settings);
    }

    /// <summary>
    /// Writes the file at once, so saved values survive the program.
    /// </summary>
    internal static void SaveSettings(this SettingsStore store, string section, MSettingSaveLevels level, object settings)
    {
        store.SavePropertiesAt(section, level, settings);
        store.Save();
    }

    /// <summary>
    /// Keeps the window's state and its normal bounds under its name.
    /// </summary>
    internal static void SaveFormLayout(this SettingsStore store, Form form, string name)
    {
        System.Drawing.Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        store.SetValue(name + @"\WindowState", (int)form.WindowState);
        store.SetValue(name + @"\Left", bounds.Left);
        store.SetValue(name + @"\Top", bounds.Top);
        store.SetValue(name + @"\Width", bounds.Width);
        store.SetValue(name + @"\Height", bounds.Height);
        store.Save();
    }

    internal static double __n54f6c2c8befae0d0c8ac7725(this SettingsStore store, string key, double def)
    {
        return store.GetDouble(key, def);
    }

    internal static int __naa52cd823b66ae2f51565341(this SettingsStore store, string key, int def)
    {
        return store.GetInt(key, def);
    }
}
