using System;
using System.ComponentModel;

public partial class ZoomCamera2
{
    private Msf.Geometry.Rectangle range;

    /// <summary>
    /// Tilt of the view in degrees, changed by the up and down rotate steps.
    /// </summary>
    private double bdy;

    /// <summary>
    /// Center of the view, x and y.
    /// </summary>
    private double i;

    private double j;

    [Browsable(false)]
    public Msf.Geometry.Rectangle Range
    {
        get { return this.range; }
        set { this.range = value; }
    }

    internal double CenterX
    {
        get { return this.i; }
        set { this.i = value; }
    }

    internal double CenterY
    {
        get { return this.j; }
        set { this.j = value; }
    }

    public void Resize()
    {
        this.h();
    }

    /// <summary>
    /// Center on <see cref="Range" /> and take its size as the range shown at scale 1.
    /// </summary>
    public void AllView()
    {
        this.i = (this.Range.MinX + this.Range.MaxX) / 2.0;
        this.j = (this.Range.MinY + this.Range.MaxY) / 2.0;
        if (this.View != null && this.View.Height > 0 && (this.Range.Width > 0.0 || this.Range.Height > 0.0))
        {
            this.initialRange = Math.Max(this.Range.Width, this.Range.Height * this.View.Width / this.View.Height);
        }
        this.ZoomScale = 1.0;
        this.h();
    }

    public void NorthUp()
    {
        this.Heading = 0.0;
        this.h();
    }

    /// <summary>
    /// Keeps the scale within the minimum and maximum and the heading within [0, 360).
    /// </summary>
    private void h()
    {
        this.ZoomScale = Math.Min(Math.Max(this.ZoomScale, this.MinimumRange), this.MaximumRange);
        this.Heading = (this.Heading % 360.0 + 360.0) % 360.0;
    }

    /// <summary>
    /// Turns the heading by dx and the tilt by dy degrees; the tilt stops at plus or minus 90.
    /// </summary>
    internal void f(double dx, double dy)
    {
        this.Heading += dx;
        this.bdy = Math.Min(Math.Max(this.bdy + dy, -90.0), 90.0);
        this.h();
    }

    /// <summary>
    /// Moves the view by a screen offset in pixels, x negated: g(10, 0) shows what lay 10 pixels
    /// to the left, g(0, 10) what lay 10 pixels above.
    /// </summary>
    internal void g(double dx, double dy)
    {
        double scale = this.initialRange * this.ZoomScale / this.View.Width;
        double angle = this.Heading * Math.PI / 180.0;
        double x = -dx * scale;
        double y = -dy * scale;
        this.i += x * Math.Cos(angle) - y * Math.Sin(angle);
        this.j += x * Math.Sin(angle) + y * Math.Cos(angle);
        this.h();
    }
}
