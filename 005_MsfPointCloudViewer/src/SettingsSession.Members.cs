using System.Windows.Forms;

internal partial class SettingsSession {
    private DrawSettings _viewSettings;

    /// <summary>
    /// The user's draw settings, created and loaded from the preferences on first use.
    /// </summary>
    internal DrawSettings ViewSettings {
        get { return _viewSettings ?? (_viewSettings = DrawSettings.CreateDefault()); }
    }

    /// <summary>
    /// Store the session writes its settings to; Reset saves it.
    /// </summary>
    internal SettingsStore Editor {
        get { return AppHub.Preferences; }
    }

    /// <summary>
    /// Preview window of the session, closed by Reset.
    /// </summary>
    internal Form Preview { get; set; }

    /// <summary>
    /// The symbol colours were loaded from the given file: the file becomes the caption and the
    /// cached palette colours are dropped so that they are read again.
    /// </summary>
    private void OnSymbolColorsLoaded(string filePath) {
        Caption = filePath;
        PaletteCache.Reset();
    }
}
