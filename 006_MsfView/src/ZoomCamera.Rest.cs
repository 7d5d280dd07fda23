using System;
using System.ComponentModel;

public partial class ZoomCamera
{
    private Msf.Geometry.Rectangle range;

    private double centerX;

    private double centerY;

    private double rotation;

    static ZoomCamera()
    {
        RotationStep = 5.0;
    }

    public ZoomCamera()
    {
        this.zoom = 1.0;
        this.minZoom = 0.001;
        this.maxZoom = 50000.0;
    }

    /// <summary>
    /// Get or set the extent that <see cref="AllView" /> shows.
    /// </summary>
    [Browsable(false)]
    public Msf.Geometry.Rectangle Range
    {
        get { return this.range; }
        set { this.range = value; }
    }

    [Browsable(false)]
    public double CenterX
    {
        get { return this.centerX; }
        set { this.centerX = value; }
    }

    [Browsable(false)]
    public double CenterY
    {
        get { return this.centerY; }
        set { this.centerY = value; }
    }

    /// <summary>
    /// Get or set the angle of the screen's x axis from the world's, in degrees counterclockwise.
    /// </summary>
    [DefaultValue(0.0)]
    public double Rotation
    {
        get { return this.rotation; }
        set { this.rotation = value; }
    }

    /// <summary>
    /// Move the center by a distance given along the screen axes, in world units.
    /// </summary>
    public void Move(double dx, double dy)
    {
        double angle = this.Rotation * Math.PI / 180.0;
        this.CenterX += dx * Math.Cos(angle) - dy * Math.Sin(angle);
        this.CenterY += dx * Math.Sin(angle) + dy * Math.Cos(angle);
    }

    /// <summary>
    /// Record the view width that the next <see cref="Resize" /> compares against.
    /// </summary>
    public void UpdateTransform()
    {
        if (this.View != null)
        {
            this.lastWidth = this.View.Width;
        }
    }

    /// <summary>
    /// Center the view on <see cref="Range" /> and zoom so that all of it fits.
    /// </summary>
    public void AllView()
    {
        this.CenterX = (this.Range.MinX + this.Range.MaxX) / 2.0;
        this.CenterY = (this.Range.MinY + this.Range.MaxY) / 2.0;
        if (this.View != null && this.View.Width > 0 && this.View.Height > 0 && (this.Range.Width > 0.0 || this.Range.Height > 0.0))
        {
            this.Zoom = Math.Max(this.Range.Width / this.View.Width, this.Range.Height / this.View.Height);
        }
        this.UpdateTransform();
    }

    /// <summary>
    /// Turn the view back so that north is up.
    /// </summary>
    public void NorthUp()
    {
        this.Rotation = 0.0;
    }
}
