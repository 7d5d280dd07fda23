using System;
using System.Drawing;
using MsfView.Drawer;

public partial class MapPainter
{
    /// <summary>
    /// Gap between the view edge and the scale bar, in pixels.
    /// </summary>
    private const float Margin = 10f;

    /// <summary>
    /// Draws a scale bar in the given corner: a bar of a round world length, left half black and
    /// right half white, with the length written above it. <paramref name="size" /> scales the bar
    /// (at least 20 pixels a step), its thickness and the text. Hide draws nothing.
    /// </summary>
    public void DrawScaleBar(int size, CornerType corner)
    {
        if (corner == CornerType.Hide || !this.TryGetPlanar(out ZoomCamera planar))
        {
            return;
        }
        double length = this.ComputeTickSpacing(planar.Zoom, 10 * size);
        float pixels = (float)(length / planar.Zoom);
        float thickness = 2f * size;
        float emSize = 4f * size + 4f;
        bool left = corner == CornerType.LeftTop || corner == CornerType.LeftBottom;
        bool top = corner == CornerType.LeftTop || corner == CornerType.RightTop;
        float x = left ? Margin : planar.View.Width - Margin - pixels;
        float y = top ? Margin + emSize : planar.View.Height - Margin - thickness;
        this.graphics.FillRectangle(Brushes.White, x, y, pixels, thickness);
        this.graphics.FillRectangle(Brushes.Black, x, y, pixels / 2f, thickness);
        this.graphics.DrawRectangle(Pens.Black, x, y, pixels, thickness);
        this.DrawText(Brushes.Black, x + pixels / 2f, y, string.Format("{0} m", length), emSize, 0.0, TextAnchor.Bottom);
    }

    /// <summary>
    /// Draws a square in the middle of the view whose side is the scale bar's round length.
    /// </summary>
    public void DrawScaleBox(Color color, int size)
    {
        if (!this.TryGetPlanar(out ZoomCamera planar))
        {
            return;
        }
        float pixels = (float)(this.ComputeTickSpacing(planar.Zoom, 10 * size) / planar.Zoom);
        using (Pen pen = new Pen(color, 1f))
        {
            this.graphics.DrawRectangle(pen, (planar.View.Width - pixels) / 2f, (planar.View.Height - pixels) / 2f, pixels, pixels);
        }
    }

    /// <summary>
    /// Draws the world grid with the pen: lines a round world distance apart, at least
    /// 2 x <paramref name="step" /> pixels when one pixel is <paramref name="value" /> world units.
    /// </summary>
    private void DrawGreyLinePath(Pen pen, int step, double value)
    {
        if (!this.TryGetPlanar(out ZoomCamera planar))
        {
            return;
        }
        double spacing = this.ComputeTickSpacing(value, step);
        int width = planar.View.Width;
        int height = planar.View.Height;
        // The world bounds of the view, from its four corners.
        double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
        foreach (Point corner in new[] { new Point(0, 0), new Point(width, 0), new Point(0, height), new Point(width, height) })
        {
            ToWorld(planar, corner.X, corner.Y, out double wx, out double wy);
            minX = Math.Min(minX, wx);
            maxX = Math.Max(maxX, wx);
            minY = Math.Min(minY, wy);
            maxY = Math.Max(maxY, wy);
        }
        for (double gx = Math.Floor(minX / spacing) * spacing; gx <= maxX; gx += spacing)
        {
            ToScreen(planar, gx, minY, out double x1, out double y1);
            ToScreen(planar, gx, maxY, out double x2, out double y2);
            SafeDrawLine(this.graphics, pen, x1, y1, x2, y2);
        }
        for (double gy = Math.Floor(minY / spacing) * spacing; gy <= maxY; gy += spacing)
        {
            ToScreen(planar, minX, gy, out double x1, out double y1);
            ToScreen(planar, maxX, gy, out double x2, out double y2);
            SafeDrawLine(this.graphics, pen, x1, y1, x2, y2);
        }
    }

    /// <summary>
    /// The reference point of the text is the corner or side of its box named by the anchor.
    /// </summary>
    private static StringFormat CreateStringFormat(TextAnchor alignment)
    {
        StringFormat format = new StringFormat();
        switch (alignment)
        {
            case TextAnchor.TopLeft: case TextAnchor.Left: case TextAnchor.BottomLeft:
                format.Alignment = StringAlignment.Near;
                break;
            case TextAnchor.Top: case TextAnchor.Center: case TextAnchor.Bottom:
                format.Alignment = StringAlignment.Center;
                break;
            default:
                format.Alignment = StringAlignment.Far;
                break;
        }
        switch (alignment)
        {
            case TextAnchor.TopLeft: case TextAnchor.Top: case TextAnchor.TopRight:
                format.LineAlignment = StringAlignment.Near;
                break;
            case TextAnchor.Left: case TextAnchor.Center: case TextAnchor.Right:
                format.LineAlignment = StringAlignment.Center;
                break;
            default:
                format.LineAlignment = StringAlignment.Far;
                break;
        }
        return format;
    }

    private bool TryGetPlanar(out ZoomCamera planar)
    {
        planar = this.camera?.AsPlanar();
        return planar != null && planar.View != null && planar.View.Width > 0 && planar.View.Height > 0 && planar.Zoom > 0.0;
    }

    private static void ToScreen(ZoomCamera camera, double wx, double wy, out double sx, out double sy)
    {
        double angle = camera.Rotation * Math.PI / 180.0;
        double dx = wx - camera.CenterX;
        double dy = wy - camera.CenterY;
        sx = camera.View.Width / 2.0 + (dx * Math.Cos(angle) + dy * Math.Sin(angle)) / camera.Zoom;
        sy = camera.View.Height / 2.0 - (-dx * Math.Sin(angle) + dy * Math.Cos(angle)) / camera.Zoom;
    }

    private static void ToWorld(ZoomCamera camera, double sx, double sy, out double wx, out double wy)
    {
        double angle = camera.Rotation * Math.PI / 180.0;
        double right = (sx - camera.View.Width / 2.0) * camera.Zoom;
        double up = (camera.View.Height / 2.0 - sy) * camera.Zoom;
        wx = camera.CenterX + right * Math.Cos(angle) - up * Math.Sin(angle);
        wy = camera.CenterY + right * Math.Sin(angle) + up * Math.Cos(angle);
    }
}
