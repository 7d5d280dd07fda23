using System.Drawing;
using System.Drawing.Text;
using System.Linq;

/// <summary>
/// The font family the program draws its own text with (legends, labels).
/// </summary>
internal static class FontProvider
{
    private const string PreferredFamily = "Segoe UI";

    private static FontFamily defaultFontFamily = SystemFonts.MessageBoxFont.FontFamily;

    internal static FontFamily DefaultFontFamily
    {
        get { return defaultFontFamily; }
    }

    /// <summary>
    /// Takes the preferred family when it is installed; otherwise the system's message font stays.
    /// </summary>
    internal static void Initialize()
    {
        using (InstalledFontCollection fonts = new InstalledFontCollection())
        {
            FontFamily family = fonts.Families.FirstOrDefault(f => f.Name == PreferredFamily);
            if (family != null)
                defaultFontFamily = family;
        }
    }
}
