/*
 * Stores the UI culture's two-letter language as the theme name; English initializes fonts and
 * uses "Light", and other languages take the theme name from resource 49012.
 */
using System.Threading;

using C1.Win.C1Themes;

internal static class ThemeSetup
{
    internal static void InitializeTheme()
    {
        var lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        AppState2.ThemeName = lang;
        if (AppState2.ThemeName == @"en")
        {
            FontProvider.Initialize();
            C1ThemeController.ApplicationTheme = @"Light";
            return;
        }

        C1ThemeController.ApplicationTheme = ResourceStrings.Get(49012);
    }
}
