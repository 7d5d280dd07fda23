using System.Windows.Forms;

internal static partial class AppHub
{
    private static SettingsStore m_preferences;

    /// <summary>
    /// The user's settings store (settings.xml under the per-user application data folder), opened
    /// on first use.
    /// </summary>
    internal static SettingsStore Preferences
    {
        get { return m_preferences ?? (m_preferences = SettingsStore.OpenDefault()); }
    }

    /// <summary>The same store, under the name the draw settings use.</summary>
    internal static SettingsStore SettingStore
    {
        get { return Preferences; }
    }
}
