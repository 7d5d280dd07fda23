// Stand-in for the control vendor's C1SplitButton (C1.Win.C1Input), written on plain WinForms: a
// button with an arrow part that drops down a list of items and reports the one clicked.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>An entry of a C1SplitButton's drop-down list.</summary>
    public class DropDownItem : Component
    {
        public string Text { get; set; } = string.Empty;
    }

    public class DropDownItemClickedEventArgs : EventArgs
    {
        public DropDownItemClickedEventArgs(DropDownItem clickedItem)
        {
            ClickedItem = clickedItem;
        }

        public DropDownItem ClickedItem { get; }
    }

    public delegate void DropDownItemClickedEventHandler(object sender, DropDownItemClickedEventArgs e);

    public class C1SplitButton : Button
    {
        private const int ArrowWidth = 16;
        private ContextMenuStrip menu;

        public event DropDownItemClickedEventHandler DropDownItemClicked;

        public Collection<DropDownItem> DropDownItems { get; } = new Collection<DropDownItem>();

        /// <summary>Setting true drops the list down under the button.</summary>
        public bool DroppedDown
        {
            get => menu != null;
            set
            {
                if (value && menu == null && DropDownItems.Count > 0)
                {
                    menu = new ContextMenuStrip();
                    foreach (DropDownItem item in DropDownItems)
                    {
                        DropDownItem it = item;
                        menu.Items.Add(it.Text, null, (s, e) => DropDownItemClicked?.Invoke(this, new DropDownItemClickedEventArgs(it)));
                    }
                    ContextMenuStrip shown = menu;
                    menu.Closed += (s, e) =>
                    {
                        menu = null;
                        shown.BeginInvoke(new Action(shown.Dispose));
                    };
                    menu.Show(this, new System.Drawing.Point(0, Height));
                }
                else if (!value && menu != null)
                    menu.Close();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A click on the arrow part drops the list down instead of clicking the button.
            if (e.Button == MouseButtons.Left && e.X >= Width - ArrowWidth && ClientRectangle.Contains(e.Location))
            {
                DroppedDown = true;
                return;
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - ArrowWidth / 2 - 1, y = Height / 2 - 1;
            using (var b = new System.Drawing.SolidBrush(Enabled ? ForeColor : System.Drawing.SystemColors.GrayText))
                pevent.Graphics.FillPolygon(b, new[] { new System.Drawing.Point(x - 4, y), new System.Drawing.Point(x + 4, y), new System.Drawing.Point(x, y + 4) });
            using (var p = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark))
                pevent.Graphics.DrawLine(p, Width - ArrowWidth, 4, Width - ArrowWidth, Height - 5);
        }
    }
}
