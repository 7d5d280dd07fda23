/// <summary>
/// Cache of colour palettes.
/// </summary>
internal static class PaletteCache
{
    private static System.Drawing.Color[] m_colors;
    private static string[] m_names;

    /// <summary>
    /// Clears the cached colours.
    /// </summary>
    internal static void Reset()
    {
        // Only the colours are cleared; the names stay cached.
        m_colors = null;
    }
}
