// Stand-in for the control vendor's C1.Win.C1Themes library (C1Theme, C1ThemeController,
// IC1ThemeControl), written on plain WinForms. C1.Win.C1Themes.ControlThemeVersion is the
// project's own and is not declared here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.C1Themes
{
    /// <summary>Marker for controls that take a theme; the controller calls their ThemeChanged(C1Theme).</summary>
    public interface IC1ThemeControl
    {
    }

    /// <summary>A named set of colours and fonts looked up by key.</summary>
    public class C1Theme
    {
        private readonly Dictionary<string, System.Drawing.Color> colors = new Dictionary<string, System.Drawing.Color>(StringComparer.OrdinalIgnoreCase);

        internal C1Theme(string name, bool white)
        {
            System.Drawing.Color back = white ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;
            colors["BackColor"] = back;
            colors["Form"] = back;
            colors["Control"] = back;
            colors["ControlLight"] = white ? System.Drawing.Color.FromArgb(243, 243, 243) : System.Drawing.SystemColors.ControlLight;
            colors["ForeColor"] = System.Drawing.SystemColors.ControlText;
            colors["Window"] = System.Drawing.SystemColors.Window;
            colors["WindowText"] = System.Drawing.SystemColors.WindowText;
            colors["ControlText"] = System.Drawing.SystemColors.ControlText;
            colors["Stream2Color"] = System.Drawing.SystemColors.ControlText;
            colors["BorderColor"] = white ? System.Drawing.Color.FromArgb(171, 171, 171) : System.Drawing.SystemColors.ControlDark;
            colors["SelectionBackColor"] = System.Drawing.SystemColors.Highlight;
            colors["ListBox.Item:Selected:Color"] = System.Drawing.SystemColors.Highlight;
        }

        /// <summary>The colour stored under key; an unknown key gets a system colour chosen by the words in it.</summary>
        public System.Drawing.Color GetColor(string key)
        {
            if (key != null && colors.TryGetValue(key, out var c))
                return c;
            string k = (key ?? string.Empty).ToLowerInvariant();
            if (k.Contains("border"))
                return colors["BorderColor"];
            if (k.Contains("select") || k.Contains("highlight"))
                return colors["SelectionBackColor"];
            if (k.Contains("fore") || k.Contains("text"))
                return colors["ForeColor"];
            return colors["BackColor"];
        }

        /// <summary>The font for key: the system menu font for every key.</summary>
        public System.Drawing.Font GetFont(string key)
        {
            System.Drawing.Font f = SystemInformation.MenuFont ?? System.Drawing.SystemFonts.DefaultFont;
            return f;
        }

        /// <summary>Applies the theme to root and every control below it for which filter (when given) answers true.</summary>
        public void ApplyThemeToControlTree(Control root, Func<Control, bool> filter)
        {
            if (root == null || (filter != null && !filter(root)))
                return;
            C1ThemeController.Apply(root, this);
            foreach (Control child in root.Controls)
                ApplyThemeToControlTree(child, filter);
        }
    }

    /// <summary>Gives controls a theme by name.</summary>
    public class C1ThemeController : Component, ISupportInitialize
    {
        private static readonly Dictionary<string, C1Theme> themes = new Dictionary<string, C1Theme>();

        /// <summary>The theme used by controls that are given none.</summary>
        public static string ApplicationTheme { get; set; }

        /// <summary>The theme this controller gives to controls that have no theme of their own.</summary>
        public string Theme { get; set; }

        public C1ThemeController()
        {
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>The theme named name (a white one for the "White" themes, else the system colours); made once.</summary>
        public static C1Theme GetThemeByName(string name, bool b)
        {
            name = name ?? string.Empty;
            lock (themes)
            {
                if (!themes.TryGetValue(name, out var t))
                    themes[name] = t = new C1Theme(name, name.IndexOf("White", StringComparison.OrdinalIgnoreCase) >= 0);
                return t;
            }
        }

        /// <summary>Gives c the theme named themeName: its ThemeChanged(C1Theme) is called where it has one.</summary>
        public void SetTheme(object c, string themeName)
        {
            if (string.IsNullOrEmpty(themeName))
                themeName = Theme ?? ApplicationTheme;
            Apply(c, GetThemeByName(themeName, false));
        }

        internal static void Apply(object c, C1Theme theme)
        {
            if (c == null)
                return;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod("ThemeChanged", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly,
                    null, new[] { typeof(object) }, null)
                    ?? t.GetMethod("ThemeChanged", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly,
                    null, new[] { typeof(C1Theme) }, null);
                if (m != null)
                {
                    m.Invoke(c, new object[] { theme });
                    return;
                }
            }
        }
    }
}
