// Stand-in for the control vendor's C1.Win.C1SuperTooltip library (C1SuperLabel, C1SuperTooltip),
// written on plain WinForms: a label whose text may carry simple HTML (line breaks, bold,
// entities).
using System;
using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    /// <summary>A label showing text marked up with simple HTML.</summary>
    public class C1SuperLabel : Control
    {
        private System.Windows.Forms.BorderStyle borderStyle;
        private bool useMnemonic = true;

        public C1SuperLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public System.Windows.Forms.BorderStyle BorderStyle { get => borderStyle; set { borderStyle = value; Invalidate(); } }

        /// <summary>When set, a bare ampersand in the text marks the next letter as the mnemonic.</summary>
        public bool UseMnemonic { get => useMnemonic; set { useMnemonic = value; Invalidate(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>The text as lines of runs, each run bold or not.</summary>
        private static (string text, bool bold, bool lineEnd)[] Runs(string html, bool useMnemonic)
        {
            html = Regex.Replace(html ?? string.Empty, @"\r?\n", " ");
            html = Regex.Replace(html, @"<\s*(br|/p|/div)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            var runs = new System.Collections.Generic.List<(string, bool, bool)>();
            bool bold = false;
            foreach (string part in Regex.Split(html, @"(<[^>]*>|\n)"))
            {
                if (part == "\n")
                    runs.Add((string.Empty, bold, true));
                else if (part.StartsWith("<"))
                {
                    string tag = part.Trim('<', '>', ' ', '/').ToLowerInvariant();
                    if (tag == "b" || tag == "strong")
                        bold = !part.StartsWith("</");
                }
                else if (part.Length > 0)
                    // Entities are decoded one by one; a written &amp; stays a shown ampersand
                    // where a bare one marks a mnemonic.
                    runs.Add((Regex.Replace(part, @"&#?\w+;", m =>
                    {
                        string d = WebUtility.HtmlDecode(m.Value);
                        return useMnemonic && d == "&" ? "&&" : d;
                    }), bold, false));
            }
            return runs.ToArray();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.Left | TextFormatFlags.Top;
            if (!useMnemonic)
                flags |= TextFormatFlags.NoPrefix;
            int x = 2, y = 2, lineHeight = Font.Height;
            using (var boldFont = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold))
                foreach (var run in Runs(Text, useMnemonic))
                {
                    if (run.lineEnd)
                    {
                        x = 2;
                        y += lineHeight;
                        continue;
                    }
                    System.Drawing.Font f = run.bold ? boldFont : Font;
                    // Measured with a bar after it (and the bar's width taken off) so that spaces at
                    // the end of a run count.
                    var max = new System.Drawing.Size(int.MaxValue, int.MaxValue);
                    int width = TextRenderer.MeasureText(e.Graphics, run.text + "|", f, max, flags).Width - TextRenderer.MeasureText(e.Graphics, "|", f, max, flags).Width;
                    TextRenderer.DrawText(e.Graphics, run.text, f, new System.Drawing.Point(x, y), Enabled ? ForeColor : System.Drawing.SystemColors.GrayText, flags);
                    x += width;
                }
            if (borderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, System.Drawing.SystemColors.ControlDark, ButtonBorderStyle.Solid);
            else if (borderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }
    }

    /// <summary>A component that shows rich tooltips for controls; the project only holds one.</summary>
    public class C1SuperTooltip : Component
    {
    }
}
