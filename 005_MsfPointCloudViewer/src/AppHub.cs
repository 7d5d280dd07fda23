/// <summary>
/// Application state shared between the windows.
/// </summary>
internal static partial class AppHub
{
    /// <summary>
    /// Raise is the only code here that fires this event. Each call passes its sender through and
    /// builds a new ContextEventArgs, which MainView's handler switches on by Occurrence.
    /// </summary>
    internal static event System.EventHandler<ContextEventArgs> ContextChanged;

    /// <summary>
    /// Label reads "Viewer" until a caller assigns a new value.
    /// </summary>
    private static string m_label = "Viewer";
    internal static string Label
    {
        get { return m_label; }
        set
        {
            m_label = value;
        }
    }

    internal static string CurrentFile
    {
        get { return m_currentFile; }
        set
        {
            m_currentFile = value;
        }
    }
    /// <summary>
    /// This stays null until CurrentFile is set. OptionsForm compares it with "ja" to choose the
    /// combo box placeholder.
    /// </summary>
    private static string m_currentFile;

    /// <summary>
    /// The session is created once, when the type is initialised, and the field is readonly. So
    /// every read of Services returns the same instance.
    /// </summary>
    private static readonly SettingsSession m_services = new SettingsSession();

    internal static SettingsSession Services
    {
        get { return m_services; }
    }

    internal static AppOptions Options
    {
        get { return m_options; }
        set
        {
            m_options = value;
        }
    }
    private static AppOptions m_options;

    private static MsfPointCloudViewer.MainView m_mainWindow;
    /// <value>Main view of the application.</value>
    internal static MsfPointCloudViewer.MainView MainWindow
    {
        get
        {
            return m_mainWindow;
        }
        set
        {
            m_mainWindow = value;
        }
    }

    /// <summary>
    /// Notifies the listeners.
    /// </summary>
    /// <param name="sender">Caller or UI.</param>
    /// <param name="occurrence">Command occurrence.</param>
    /// <param name="commandValue">Command value etc.</param>
    internal static void Raise(object sender,
        CloseAction occurrence, object commandValue = null)
    {
        // If no handler is attached, the null-conditional call skips the whole invocation, so no
        // ContextEventArgs is built.
        ContextChanged?.Invoke(sender, new ContextEventArgs(occurrence, commandValue));
    }
}
