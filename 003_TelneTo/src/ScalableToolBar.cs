using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Command;

/// <summary>
/// Extend Default c1.ToolBar
/// </summary>
public class ScalableToolBar : C1.Win.C1Command.C1ToolBar, ISupportInitialize
{
    #region 快速武装
    int iw = 16;
    /// <summary>
    /// IconSize // IconPixelSize
    /// 图标尺寸的回避函数
    /// </summary>
    [Category("Appearance"), DefaultValue(16)]
    public int IconSize
    {
        get { return iw; }
        set { iw = value; }
    }
    public void BeginInit() { }
    public void EndInit()
    {
        // Sizes are scaled only at run time, so the designer keeps and serializes unscaled values.
        if (!DesignMode)
        {
            var scale = ImageScaler.ScaleFactor;
            // Inner area is scaled, the 6 px border allowance is not; offset is that allowance in
            // unscaled units. At scale 1.5: (9 - 6) / 1.5 = 2, so Height drops by 2.
            var offset = (6.0 * scale - 6.0) / scale;

            // Height is computed from the unscaled MinButtonSize and Border.Width, so it must run
            // before those are scaled below.
            Height = MinButtonSize                                      // old button height
                + (Border.TopEdge ? Border.Width : 0)
                + (Border.BottomEdge ? Border.Width : 0)
                - (int)offset;                              // new button height

            // Only the part inside the 6 px allowance is scaled. MinButtonSize 28 at scale 1.5: 22
            // * 1.5 + 6 = 39.
            var _iw = MinButtonSize - 6; // width/height without border
            MinButtonSize = (int)(_iw * scale) + 6;
            ButtonWidth = (int)(ButtonWidth * scale);

            Border.Width = (int)(Border.Width * scale);

            // Scales only the stored number; resizing the images is left to ResizeCommandImages or
            // ResizeLinkImages.
            IconSize = (int)(IconSize * scale);
        }
        Border.DarkColor = Palette.Dark;
    }
    #endregion

    #region 自定义组合
    readonly HashSet<C1.Win.C1Command.C1CommandLink> _hsCommandLink = new HashSet<C1.Win.C1Command.C1CommandLink>();
    /// <summary>
    /// Add C1CommandLink to HashSet
    /// </summary>
    public void AddLink(C1.Win.C1Command.C1CommandLink link) { _hsCommandLink.Add(link); }
    /// <summary>
    /// resize button autoly
    /// <para>change image when you change size use</para>
    /// <para>ImageScaler.ResizeImage(cl.Command.Image, width)</para>
    /// </summary>
    /// <param name="links"></param>
    /// <param name="oldwh"></param>
    /// <param name="newwh"></param>
    public static void ResizeLinkImages(C1.Win.C1Command.C1CommandLinks links, int oldwh, int newwh)
    {
        if (oldwh == newwh) return;

        foreach (C1.Win.C1Command.C1CommandLink cl in links)
        {
            C1.Win.C1Command.C1Command c = cl.Command;

            {   // 非自定义命令 B1
                Image i = null;
                // Only square images exactly oldwh wide are replaced, so other sizes stay
                // unchanged.
                if (c != null &&
                    c.Image != null
                    && c.Image.Width == oldwh
                    && c.Image.Height == oldwh)
                    i = ImageScaler.ResizeImage(c.Image, newwh, newwh);

                if (i == null) continue;

                // The old image is disposed only after a replacement exists, so a null result
                // leaves the command's image untouched.
                c.Image.Dispose();
                c.Image = i;
            }
        }
    }
    /// <summary>
    /// resize button autoly
    /// <para>change image when you change size use</para>
    /// <para>ImageScaler.ResizeImage(cl.Command.Image, width)</para>
    /// </summary>
    /// <param name="oldwh"></param>
    /// <param name="newwh"></param>
    public void ResizeCommandImages(int oldwh, int newwh)
    {
        if (oldwh == newwh) return;
        foreach (C1.Win.C1Command.C1Command c in this.CommandHolder.Commands)
        {
            if (c.Image == null || c.Image.Width != oldwh || c.Image.Height != oldwh) continue;
            {   // 非自定义命令 B1
                Image i = ImageScaler.ResizeImage(c.Image, newwh, newwh);

                if (i == null) continue;

                c.Image.Dispose();
                c.Image = i;
            }
        }
    }

    /// <summary>
    /// Fix RightUp MouseDownEvent emit, C1CommandSplitDropDown
    /// <para>do not popup MenuStrip</para>
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            foreach (C1.Win.C1Command.C1CommandLink cl in this.CommandLinks)
            {
                if (cl.Bounds.Contains(e.Location) && _hsCommandLink.Contains(cl))
                {
                    // Rewrites the click X to two pixels inside the link's right edge, so the base
                    // control treats any left click on a registered split link as a click on its
                    // drop-down arrow.
                    base.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, cl.Bounds.Right - 2, e.Y, e.Delta));
                    return;
                }
            }
        }
        base.OnMouseDown(e);
    }
    #endregion
}
