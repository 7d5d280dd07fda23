using System.ComponentModel;

/// <summary>
/// A camera that zooms and pans a flat view.
/// </summary>
public partial class ZoomCamera : Component, ICamera
{
    #region Private Constants

    private const double MaxScale = 10000.0;

    private const double ZoomFactor = 1.2;

    private const double SmallZoomFactor = 1.02;

    private const double LargeZoomFactor = 1.8;

    private const double RotationFactor = 2.5;

    private const double PanFactor = 0.1;

    #endregion

    #region Private Fields

    private int lastWidth;

    private ISizeProvider view;

    private double zoom;

    private double minZoom;

    private double maxZoom;

    #endregion

    #region Public Properties

    /// <summary>
    /// Get or set the <see cref="ISizeProvider" /> that is associated with
    /// this camera.
    /// </summary>
    [DefaultValue(null)]
    public ISizeProvider View
    {
        get
        {
            return this.view;
        }
        set
        {
            this.view = value;
        }
    }

    /// <summary>
    /// Get a value that represents the type of camera.
    /// </summary>
    [Browsable(false)]
    public CameraKind CameraType
    {
        get
        {
            return CameraKind.Planar;
        }
    }

    /// <summary>
    /// Get or set the zoom of the view.
    /// </summary>
    [DefaultValue(1.0)]
    public double Zoom
    {
        get
        {
            return this.zoom;
        }
        set
        {
            this.zoom = value;
        }
    }

    /// <summary>
    /// Get or set the smallest zoom.
    /// </summary>
    [DefaultValue(0.001)]
    public double MinZoom
    {
        get
        {
            return this.minZoom;
        }
        set
        {
            this.minZoom = value;
        }
    }

    /// <summary>
    /// Get or set the largest zoom.
    /// </summary>
    [DefaultValue(50000.0)]
    public double MaxZoom
    {
        get
        {
            return this.maxZoom;
        }
        set
        {
            this.maxZoom = value;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Get a <see cref="ZoomCamera" /> that contains the same values as this
    /// instance.
    /// </summary>
    /// <returns>
    /// A <see cref="ZoomCamera" /> that contains the same values as this
    /// instance.
    /// </returns>
    public ZoomCamera Clone()
    {
        ZoomCamera result = new ZoomCamera
        {
            View = this.View,
            Range = this.Range,
            CenterX = this.CenterX,
            zoom = this.zoom,
            CenterY = this.CenterY,
            lastWidth = this.lastWidth,
            MinZoom = this.MinZoom,
            MaxZoom = this.MaxZoom
        };
        result.UpdateTransform();
        return result;
    }

    /// <summary>
    /// Adjust this instance for a change in the size of its client area.
    /// </summary>
    public void Resize()
    {
        // Keeps the world width on screen constant when the view is resized: going from 800 to
        // 1000 pixels multiplies zoom by 0.8. A zero width on either side skips this step.
        if ((this.lastWidth != 0) && (this.View.Width != 0) && (this.lastWidth != this.View.Width))
        {
            this.Zoom *= ((double)this.lastWidth / (double)this.View.Width);
        }
        this.UpdateTransform();
    }

    /// <summary>
    /// Zoom in the view.
    /// </summary>
    public void ZoomIn()
    {
        // Zoom is world units per view, so dividing by 1.2 zooms in. Nothing clamps it to MinZoom
        // or MaxZoom here.
        this.Zoom /= ZoomCamera.ZoomFactor;
    }

    /// <summary>
    /// Zoom out the view.
    /// </summary>
    public void ZoomOut()
    {
        this.Zoom *= ZoomCamera.ZoomFactor;
    }

    /// <summary>
    /// Zoom in the view a little bit.
    /// </summary>
    public void ZoomInLittle()
    {
        this.Zoom /= ZoomCamera.SmallZoomFactor;
    }

    /// <summary>
    /// Zoom out the view a little bit.
    /// </summary>
    public void ZoomOutLittle()
    {
        this.Zoom *= ZoomCamera.SmallZoomFactor;
    }

    /// <summary>
    /// Zoom in the view a lot.
    /// </summary>
    public void ZoomInLarge()
    {
        this.Zoom /= ZoomCamera.LargeZoomFactor;
    }

    /// <summary>
    /// Zoom out the view a lot.
    /// </summary>
    public void ZoomOutLarge()
    {
        this.Zoom *= ZoomCamera.LargeZoomFactor;
    }

    /// <summary>
    /// Rotate the view left.
    /// </summary>
    public void RotateLeft()
    {
        this.Rotation += ZoomCamera.RotationStep;
    }

    /// <summary>
    /// Rotate the view right.
    /// </summary>
    public void RotateRight()
    {
        this.Rotation -= ZoomCamera.RotationStep;
    }

    /// <summary>
    /// Rotate the view up.
    /// </summary>
    public void RotateUp()
    {
        this.Rotation += ZoomCamera.RotationStep;
    }

    /// <summary>
    /// Rotate the view down.
    /// </summary>
    public void RotateDown()
    {
        this.Rotation -= ZoomCamera.RotationStep;
    }

    /// <summary>
    /// Pan the view left.
    /// </summary>
    public void PanLeft()
    {
        // A step is a tenth of the visible width: 800 pixels at zoom 2 moves 160 units. Vertical
        // pans also use the width.
        this.Move(-this.View.Width * this.Zoom * ZoomCamera.PanFactor, 0.0);
    }

    /// <summary>
    /// Pan the view right.
    /// </summary>
    public void PanRight()
    {
        this.Move(this.View.Width * this.Zoom * ZoomCamera.PanFactor, 0.0);
    }

    /// <summary>
    /// Pan the view up.
    /// </summary>
    public void PanUp()
    {
        this.Move(0.0, this.View.Width * this.Zoom * ZoomCamera.PanFactor);
    }

    /// <summary>
    /// Pan the view down.
    /// </summary>
    public void PanDown()
    {
        this.Move(0.0, -this.View.Width * this.Zoom * ZoomCamera.PanFactor);
    }

    /// <summary>
    /// Return a <see cref="string" /> representation of this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string" /> representation of this instance.
    /// </returns>
    public override string ToString()
    {
        // The labels do not match the values: CenterX, zoom and CenterY are printed.
        return string.Format("Scale: {0}, Elevation: {1}, Azimuth: {2}", this.CenterX, this.zoom, this.CenterY);
    }

    #endregion

    private static readonly double RotationStep;
}
