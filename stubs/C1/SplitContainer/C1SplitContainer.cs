// Stand-in for the control vendor's C1.Win.C1SplitContainer library (C1SplitContainer,
// C1SplitterPanel), written on plain WinForms: a container that stacks its panels from top to
// bottom, the last one filling the rest, with a bar between two panels that the user drags.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1SplitContainer
{
    public class C1SplitContainer : Panel
    {
        private const int BarWidth = 4;
        private C1SplitterPanel dragged;
        private int dragStart, dragHeight;

        private List<C1SplitterPanel> Panels => Controls.OfType<C1SplitterPanel>().Where(p => p.Visible).ToList();

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<C1SplitterPanel> panels = Panels;
            int y = 0;
            for (int i = 0; i < panels.Count; i++)
            {
                bool last = i == panels.Count - 1;
                int h = last ? Math.Max(0, ClientSize.Height - y) : Math.Min(panels[i].Height, Math.Max(0, ClientSize.Height - y - BarWidth));
                panels[i].SetBounds(0, y, ClientSize.Width, h);
                y += h + BarWidth;
            }
        }

        private C1SplitterPanel PanelAboveBar(System.Drawing.Point p)
        {
            List<C1SplitterPanel> panels = Panels;
            for (int i = 0; i < panels.Count - 1; i++)
                if (p.Y >= panels[i].Bottom && p.Y < panels[i].Bottom + BarWidth)
                    return panels[i];
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragged = e.Button == MouseButtons.Left ? PanelAboveBar(e.Location) : null;
            dragStart = e.Y;
            dragHeight = dragged?.Height ?? 0;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = dragged != null || PanelAboveBar(e.Location) != null ? Cursors.HSplit : Cursors.Default;
            if (dragged != null)
            {
                dragged.Height = Math.Max(0, dragHeight + e.Y - dragStart);
                PerformLayout();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = null;
        }
    }

    /// <summary>A panel of a C1SplitContainer; its Height is kept unless it is the last.</summary>
    public class C1SplitterPanel : Panel
    {
    }
}
