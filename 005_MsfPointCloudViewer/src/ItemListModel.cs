using CommandMenu = C1.Win.C1Command.C1CommandMenu;

/// <summary>
/// Keeps a list of command names stored in the settings.
/// </summary>
internal class ItemListModel
{
    /// <summary>
    /// Menu the commands belong to.
    /// </summary>
    private readonly CommandMenu m_menu;

    /// <summary>
    /// Command link count of the menu.
    /// </summary>
    private readonly int m_linkCount;

    /// <summary>
    /// Names of the commands.
    /// </summary>
    private readonly CountableList<string> m_names;
    /// <summary>
    /// Loads the stored names.
    /// </summary>
    internal ItemListModel()
    {
        m_names = new CountableList<string>();

        // Names are read from keys "CommandName1" to "CommandName{count}"; a missing key adds an
        // empty string, and a count of 0 or less loads nothing.
        int count = AppHub.Preferences.GetInt("CommandCount", 0);
        for (int i = 1; i <= count; i++)
        {
            m_names.Append(AppHub.Preferences.GetString(CommandName(i), string.Empty));
        }
    }

    /// <summary>
    /// Loads the stored names and keeps the link count of the menu.
    /// </summary>
    /// <param name="commandMenu">C1CommandMenu.</param>
    internal ItemListModel(CommandMenu commandMenu)
        : this()
    {
        m_menu = commandMenu;
        // The link count is taken once here and does not follow later changes to the menu.
        m_linkCount = m_menu.CommandLinks.Count;
    }

    /// <summary>
    /// Names of the commands.
    /// </summary>
    internal System.Collections.Generic.ICollection<string> Items
    {
        get { return m_names.Items; }
    }
    /// <summary>
    /// Adds a command name.
    /// </summary>
    /// <param name="name">Command name.</param>
    internal void Add(string name)
    {
        m_names.Add(name);
    }
    /// <summary>
    /// Removes a command name.
    /// </summary>
    /// <param name="name">Command name.</param>
    internal void Remove(string name)
    {
        m_names.Remove(name);
    }

    /// <summary>
    /// Settings key of a command name.
    /// </summary>
    /// <param name="number">Command number.</param>
    /// <returns>The settings key.</returns>
    private static string CommandName(int number)
    {
        // The invariant culture keeps the key digits the same on every system locale, for example
        // "CommandName12".
        return "CommandName" + number.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
    }
}
