using System.Drawing;

/// <summary>
/// Where a world point appears on the view under its top-down camera (Center in the middle of
/// the view, Scale pixels per world unit), for the tools' overlays and picking.
/// </summary>
internal static class ViewScreen
{
    internal static PointF ToScreen(IRedrawable view, double x, double y)
    {
        return new PointF(
            (float)((x - view.Camera.Center.X) * view.Camera.Scale + view.Width / 2.0),
            (float)(view.Height / 2.0 - (y - view.Camera.Center.Y) * view.Camera.Scale));
    }

    /// <summary>
    /// Squared pixel distance from the last mouse position on the view to a world point.
    /// </summary>
    internal static double MouseDistanceSquared(IRedrawable view, double x, double y)
    {
        PointF at = ToScreen(view, x, y);
        double dx = at.X - view.MouseLocation.X;
        double dy = at.Y - view.MouseLocation.Y;
        return dx * dx + dy * dy;
    }
}
