using System;
using System.ComponentModel;

public partial class RotatingCamera
{
    private Msf.Geometry.Rectangle range;

    /// <summary>
    /// Heading of the view in degrees, the rotation plus the first view angle, kept in [0, 360).
    /// </summary>
    private double orientation;

    private double tilt;

    public RotatingCamera()
    {
        this.baseDistance = 360.0;
        this.zoom = 1.0;
    }

    [Browsable(false)]
    public Msf.Geometry.Rectangle Range
    {
        get { return this.range; }
        set { this.range = value; }
    }

    [Browsable(false)]
    public double Tilt
    {
        get { return this.tilt; }
        set { this.tilt = value; }
    }

    public void UpdateTransform()
    {
        this.orientation = ((this.Rotation + this.ViewX) % 360.0 + 360.0) % 360.0;
    }

    /// <summary>
    /// Turn the view by the given angles in degrees.
    /// </summary>
    public void Rotate(double dx, double dy)
    {
        this.ViewX += dx;
        this.ViewY += dy;
        this.UpdateTransform();
    }

    /// <summary>
    /// Move the center by the given distances.
    /// </summary>
    public void Move(double dx, double dy)
    {
        this.CenterX += dx;
        this.CenterY += dy;
        this.UpdateTransform();
    }

    /// <summary>
    /// Center on <see cref="Range" />, zoom to its larger side (the whole turn when it is empty)
    /// and face straight ahead.
    /// </summary>
    public void AllView()
    {
        this.CenterX = (this.Range.MinX + this.Range.MaxX) / 2.0;
        this.CenterY = (this.Range.MinY + this.Range.MaxY) / 2.0;
        double side = Math.Max(this.Range.Width, this.Range.Height);
        this.Zoom = side > 0.0 ? side : this.baseDistance;
        this.ViewX = 0.0;
        this.ViewY = 0.0;
        this.UpdateTransform();
    }
}
