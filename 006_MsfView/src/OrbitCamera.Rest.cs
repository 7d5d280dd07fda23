using System;
using System.ComponentModel;

public partial class OrbitCamera
{
    private Msf.Geometry.Rectangle range;

    /// <summary>
    /// Zoom ratio: the distance over the distance that fits <see cref="Range" />.
    /// </summary>
    private double bdo;

    /// <summary>
    /// The distance that fits <see cref="Range" />, set by AllView.
    /// </summary>
    private double bdp = 90;

    /// <summary>
    /// The point the camera orbits before the pan offsets are added.
    /// </summary>
    private Msf.Geometry.Point u;

    [Browsable(false)]
    public Msf.Geometry.Rectangle Range
    {
        get { return this.range; }
        set { this.range = value; }
    }

    internal double CenterX
    {
        get { return this.u.X + this.OffsetX; }
        set { this.u.X = value; this.OffsetX = 0; }
    }

    internal double CenterY
    {
        get { return this.u.Y + this.OffsetY; }
        set { this.u.Y = value; this.OffsetY = 0; }
    }

    /// <summary>
    /// Orbit the center of <see cref="Range" /> from the distance that fits it, facing it straight.
    /// </summary>
    public void AllView()
    {
        this.u = new Msf.Geometry.Point((this.Range.MinX + this.Range.MaxX) / 2.0, (this.Range.MinY + this.Range.MaxY) / 2.0);
        this.OffsetX = 0;
        this.OffsetY = 0;
        this.Yaw = 0;
        this.Pitch = 0;
        double side = Math.Max(this.Range.Width, this.Range.Height);
        if (side > 0)
        {
            this.bdp = side;
        }
        this.Distance = this.bdp;
    }

    public void ZoomIn()
    {
        this.Distance /= 1.2;
    }

    public void ZoomOut()
    {
        this.Distance *= 1.2;
    }

    public void ZoomInLittle()
    {
        this.Distance /= 1.02;
    }

    public void ZoomOutLittle()
    {
        this.Distance *= 1.02;
    }

    public void ZoomInLarge()
    {
        this.Distance /= 1.8;
    }

    public void ZoomOutLarge()
    {
        this.Distance *= 1.8;
    }

    /// <summary>
    /// Rebuilds the derived values: the pan step is a twentieth of the distance.
    /// </summary>
    private void i()
    {
        this.PanSpeed = this.distance * PanRatio;
        this.bdo = this.bdp == 0 ? 0 : this.distance / this.bdp;
    }

    /// <summary>
    /// Turns the view by ax degrees of yaw and ay degrees of pitch.
    /// </summary>
    internal void e(double ax, double ay)
    {
        this.Yaw += ax;
        this.Pitch += ay;
        this.i();
    }

    /// <summary>
    /// Moves the orbit center by the given distances.
    /// </summary>
    internal void h(double dx, double dy)
    {
        this.OffsetX += dx;
        this.OffsetY += dy;
        this.i();
    }
}
