using System;

public partial class CameraController
{
    /// <summary>
    /// Makes the camera of the given kind active. The new camera takes over the view center, then
    /// ViewChanged and Changed are raised; choosing the active kind or one without a camera does
    /// nothing.
    /// </summary>
    private void SetCameraType(CameraKind kind)
    {
        ICamera next = kind == CameraKind.Planar ? this.Planar
            : kind == CameraKind.Globe ? this.Globe
            : kind == CameraKind.Orbit ? this.Orbit
            : kind == CameraKind.Zoom ? (ICamera)this.Zoom
            : null;
        if (next == null || next == this.Active)
        {
            return;
        }
        CameraKind from = this.CameraType;
        double x, y, scale;
        GetCenter(this.Active, out x, out y, out scale);
        SetCenter(next, x, y);
        this.Active = next;
        this.ViewChanged?.Invoke(this, new CameraChangedEventArgs(from, kind, scale));
        this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Reads the view center of a camera and its zoom value.
    /// </summary>
    private static void GetCenter(ICamera camera, out double x, out double y, out double scale)
    {
        switch (camera)
        {
            case ZoomCamera c: x = c.CenterX; y = c.CenterY; scale = c.Zoom; break;
            case RotatingCamera c: x = c.CenterX; y = c.CenterY; scale = c.Zoom; break;
            case OrbitCamera c: x = c.CenterX; y = c.CenterY; scale = c.Distance; break;
            case ZoomCamera2 c: x = c.CenterX; y = c.CenterY; scale = c.ZoomScale; break;
            default: x = 0; y = 0; scale = 1; break;
        }
    }

    private static void SetCenter(ICamera camera, double x, double y)
    {
        switch (camera)
        {
            case ZoomCamera c: c.CenterX = x; c.CenterY = y; break;
            case RotatingCamera c: c.CenterX = x; c.CenterY = y; c.UpdateTransform(); break;
            case OrbitCamera c: c.CenterX = x; c.CenterY = y; c.Resize(); break;
            case ZoomCamera2 c: c.CenterX = x; c.CenterY = y; c.Resize(); break;
        }
    }
}
