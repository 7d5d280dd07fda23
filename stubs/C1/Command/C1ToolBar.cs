// Stand-in for the control vendor's C1ToolBar (C1.Win.C1Command), written on plain WinForms: a
// bar that lays out its command links as buttons and runs a command when its button is clicked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Themes;

namespace C1.Win.C1Command
{
    public class C1ToolBar : Control
    {
        private readonly ToolTip toolTip = new ToolTip();
        private C1CommandLink hotLink;
        private C1CommandLink pressedLink;
        private int minButtonSize = 22;
        private int buttonWidth;
        private bool flat;
        private bool autoStretch;

        public C1ToolBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            CommandLinks = new C1CommandLinks(this);
            Border = new ToolBarBorder(this);
            Height = minButtonSize + 2 * Border.Width;
        }

        public C1CommandLinks CommandLinks { get; }

        /// <summary>The holder of the commands shown.</summary>
        public C1CommandHolder CommandHolder { get; set; }

        /// <summary>Whether the user may drag the bar elsewhere (this bar stays where it is placed).</summary>
        public bool Movable { get; set; }

        /// <summary>
        /// VisualStyle and VisualStyleBase are only stored and never read in this stub, so setting
        /// them leaves the drawing unchanged, unlike C1Command, where the visual style sets the
        /// look of the bar.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        /// <summary>The smallest width and height of a button.</summary>
        public int MinButtonSize { get => minButtonSize; set { minButtonSize = value; LinksChanged(); } }

        /// <summary>The smallest width of a button that shows text.</summary>
        public int ButtonWidth { get => buttonWidth; set { buttonWidth = value; LinksChanged(); } }

        /// <summary>Buttons are drawn without a raised edge when hot.</summary>
        public bool Flat { get => flat; set { flat = value; Invalidate(); } }

        /// <summary>The bar takes the full width of its parent.</summary>
        public bool AutoStretch { get => autoStretch; set { autoStretch = value; LinksChanged(); } }

        public ToolBarBorder Border { get; }

        internal void ThemeChanged(C1Theme theme)
        {
            BackColor = theme.GetColor("BackColor");
            ForeColor = theme.GetColor("ForeColor");
            Border.DarkColor = theme.GetColor("BorderColor");
        }

        private IEnumerable<C1CommandLink> VisibleLinks =>
            CommandLinks.Select((l, i) => (l, i)).OrderBy(t => t.l.SortOrder).ThenBy(t => t.i).Select(t => t.l)
                .Where(l => l.Command != null && l.Command.Visible);

        private ButtonLookFlags LookOf(C1CommandLink l)
        {
            if (l.ButtonLook != 0)
                return l.ButtonLook;
            return l.Command.Image != null ? ButtonLookFlags.Image : ButtonLookFlags.Text;
        }

        /// <summary>Lays the links out again and redraws.</summary>
        internal void LinksChanged()
        {
            if (autoStretch && Parent != null && Width != Parent.ClientSize.Width)
                Width = Parent.ClientSize.Width;
            int top = Border.TopEdge ? Border.Width : 0;
            int h = Math.Max(1, ClientSize.Height - top - (Border.BottomEdge ? Border.Width : 0));
            int x = 2;
            foreach (C1CommandLink l in VisibleLinks)
            {
                if (l.Delimiter && x > 2)
                    x += 6;
                ButtonLookFlags look = LookOf(l);
                int w = 6;
                if ((look & ButtonLookFlags.Image) != 0 && l.Command.Image != null)
                    w += l.Command.Image.Width;
                if ((look & ButtonLookFlags.Text) != 0 && l.Text.Length > 0)
                {
                    w += TextRenderer.MeasureText(l.Text, Font).Width + 4;
                    w = Math.Max(w, buttonWidth);
                }
                if (l.Command is C1CommandMenu m && m.CommandLinks.Count > 0)
                    w += 10;
                w = Math.Max(w, minButtonSize);
                l.Bounds = new System.Drawing.Rectangle(x, top, w, h);
                x += w;
            }
            foreach (C1CommandLink l in CommandLinks.Where(l => l.Command == null || !l.Command.Visible))
                l.Bounds = System.Drawing.Rectangle.Empty;
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LinksChanged();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Resize += (s, a) => { if (autoStretch) LinksChanged(); };
        }

        private C1CommandLink LinkAt(System.Drawing.Point p) => VisibleLinks.FirstOrDefault(l => l.Bounds.Contains(p));

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            using (var pen = new System.Drawing.Pen(Border.DarkColor, Border.Width))
            {
                float half = Border.Width / 2f;
                if (Border.TopEdge)
                    g.DrawLine(pen, 0, half, Width, half);
                if (Border.BottomEdge)
                    g.DrawLine(pen, 0, Height - half, Width, Height - half);
            }
            C1CommandLink previous = null;
            foreach (C1CommandLink l in VisibleLinks)
            {
                var r = l.Bounds;
                if (l.Delimiter && previous != null)
                    using (var pen = new System.Drawing.Pen(Border.DarkColor))
                        g.DrawLine(pen, r.Left - 3, r.Top + 3, r.Left - 3, r.Bottom - 4);
                previous = l;
                C1Command c = l.Command;
                bool pressed = c.Enabled && (c.Checked || (l == pressedLink && l == hotLink));
                if (pressed)
                    using (var b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(80, System.Drawing.SystemColors.Highlight)))
                        g.FillRectangle(b, r);
                if (c.Enabled && (l == hotLink || c.Checked))
                {
                    if (flat)
                        using (var pen = new System.Drawing.Pen(System.Drawing.SystemColors.Highlight))
                            g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                    else
                        ControlPaint.DrawBorder3D(g, r, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
                }
                ButtonLookFlags look = LookOf(l);
                int x = r.X + 3;
                if ((look & ButtonLookFlags.Image) != 0 && c.Image != null)
                {
                    int y = r.Y + (r.Height - c.Image.Height) / 2;
                    if (c.Enabled)
                        g.DrawImage(c.Image, x, y, c.Image.Width, c.Image.Height);
                    else
                        ControlPaint.DrawImageDisabled(g, c.Image, x, y, BackColor);
                    x += c.Image.Width + 2;
                }
                if ((look & ButtonLookFlags.Text) != 0 && l.Text.Length > 0)
                    TextRenderer.DrawText(g, l.Text, Font, new System.Drawing.Rectangle(x, r.Y, r.Right - x, r.Height),
                        c.Enabled ? ForeColor : System.Drawing.SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                if (c is C1CommandMenu m && m.CommandLinks.Count > 0)
                {
                    int ax = r.Right - 8, ay = r.Y + r.Height / 2 - 1;
                    using (var b = new System.Drawing.SolidBrush(c.Enabled ? ForeColor : System.Drawing.SystemColors.GrayText))
                        g.FillPolygon(b, new[] { new System.Drawing.Point(ax - 3, ay), new System.Drawing.Point(ax + 4, ay), new System.Drawing.Point(ax, ay + 4) });
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            C1CommandLink l = LinkAt(e.Location);
            if (l != hotLink)
            {
                hotLink = l;
                toolTip.SetToolTip(this, l?.Command.ToolTipText ?? string.Empty);
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotLink = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            pressedLink = LinkAt(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            C1CommandLink l = pressedLink;
            pressedLink = null;
            Invalidate();
            if (e.Button == MouseButtons.Left && l != null && l.Bounds.Contains(e.Location) && l.Command != null)
                l.Command.Invoke(l, this, new System.Drawing.Point(l.Bounds.Left, l.Bounds.Bottom));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The lines drawn along the edges of a toolbar.</summary>
    public class ToolBarBorder
    {
        private readonly C1ToolBar owner;
        private int width = 1;
        private System.Drawing.Color darkColor = System.Drawing.SystemColors.ControlDark;

        internal ToolBarBorder(C1ToolBar owner)
        {
            this.owner = owner;
        }

        public bool TopEdge => true;
        public bool BottomEdge => true;
        public int Width { get => width; set { width = value; owner.LinksChanged(); } }
        public System.Drawing.Color DarkColor { get => darkColor; set { darkColor = value; owner.Invalidate(); } }
    }
}
