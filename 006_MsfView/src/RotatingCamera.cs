/*
 * Globe camera component that holds zoom, a centre point, two view angles and a rotation. Zoom
 * steps divide or multiply Zoom by fixed factors and then call UpdateTransform. Rotation steps
 * call Rotate with 5-degree offsets, and pan steps call Move with a distance proportional to Zoom.
 * Setting Rotation recomputes the transform at once, while the Zoom, CenterX and CenterY setters
 * only store their values. Clone copies the state into a new instance and builds its transform
 * once.
 */
using System.ComponentModel;

public partial class RotatingCamera : Component, ICamera
{
    private const double PanFactor = 0.1;

    private const double ZoomFactor = 1.2;

    private const double SmallZoomFactor = 1.02;

    private const double LargeZoomFactor = 1.8;

    private const double RotationFactor = 2.5;

    private const double RotationStep = 5.0;

    private const double MoveFactor = 0.1;

    private readonly double baseDistance;

    private ISizeProvider view;

    /// <summary>
    /// Larger values mean a wider view: ZoomIn divides it and ZoomOut multiplies it.
    /// </summary>
    private double zoom;

    private double centerY;

    private double viewX;

    private double viewY;

    private double rotation;

    private double centerX;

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

    [Browsable(false)]
    public CameraKind CameraType
    {
        get
        {
            return CameraKind.Globe;
        }
    }

    [DefaultValue(1.0)]
    public double Rotation
    {
        get
        {
            return this.rotation;
        }
        set
        {
            // Only this public setter recomputes the transform itself; the other plain setters
            // leave that to the caller.
            this.rotation = value;
            this.UpdateTransform();
        }
    }

    [Browsable(false)]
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

    [Browsable(false)]
    public double CenterX
    {
        get
        {
            return this.centerX;
        }
        set
        {
            this.centerX = value;
        }
    }

    [Browsable(false)]
    public double CenterY
    {
        get
        {
            return this.centerY;
        }
        set
        {
            this.centerY = value;
        }
    }

    [Browsable(false)]
    public double ViewX
    {
        get
        {
            return this.viewX;
        }
        // ViewX and ViewY change only inside this class, for example through NorthUp and Clone.
        private set
        {
            this.viewX = value;
        }
    }

    [Browsable(false)]
    public double ViewY
    {
        get
        {
            return this.viewY;
        }
        private set
        {
            this.viewY = value;
        }
    }

    public RotatingCamera Clone()
    {
        // The initializer writes the rotation field directly, which skips the Rotation setter's
        // transform update. A single UpdateTransform runs at the end instead, and View is shared
        // with the original rather than duplicated.
        RotatingCamera result = new RotatingCamera
        {
            View = this.View,
            Range = this.Range,
            orientation = this.orientation,
            rotation = this.rotation,
            Tilt = this.Tilt,
            Zoom = this.Zoom,
            CenterX = this.CenterX,
            CenterY = this.CenterY,
            ViewX = this.ViewX,
            ViewY = this.ViewY
        };
        result.UpdateTransform();
        return result;
    }

    public void Resize()
    {
        this.UpdateTransform();
    }

    public void ZoomIn()
    {
        // Starting from Zoom 1.0, ZoomIn gives about 0.833 and ZoomOut brings it back to 1.0. The
        // Little pair uses 1.02 (about 0.980) and the Large pair uses 1.8 (about 0.556), each pair
        // undoing the other up to rounding.
        this.Zoom /= 1.2;
        this.UpdateTransform();
    }

    public void ZoomOut()
    {
        this.Zoom *= 1.2;
        this.UpdateTransform();
    }

    public void ZoomInLittle()
    {
        this.Zoom /= 1.02;
        this.UpdateTransform();
    }

    public void ZoomOutLittle()
    {
        this.Zoom *= 1.02;
        this.UpdateTransform();
    }

    public void ZoomInLarge()
    {
        this.Zoom /= 1.8;
        this.UpdateTransform();
    }

    public void ZoomOutLarge()
    {
        this.Zoom *= 1.8;
        this.UpdateTransform();
    }

    public void RotateLeft()
    {
        // Left and right use the first Rotate argument (+5 and −5). Up and down use the second (−5
        // and +5).
        this.Rotate(5.0, 0.0);
    }

    public void RotateRight()
    {
        this.Rotate(-5.0, 0.0);
    }

    public void RotateUp()
    {
        this.Rotate(0.0, -5.0);
    }

    public void RotateDown()
    {
        this.Rotate(0.0, 5.0);
    }

    public void NorthUp()
    {
        // Only ViewY is reset to 0; ViewX and the centre are kept.
        this.ViewY = 0.0;
        this.UpdateTransform();
    }

    public void PanLeft()
    {
        // The pan distance is one tenth of the current Zoom, so at Zoom 2.0 PanLeft moves −0.2.
        // Steps therefore shrink as the view zooms in.
        this.Move(-this.Zoom * 0.1, 0.0);
    }

    public void PanRight()
    {
        this.Move(this.Zoom * 0.1, 0.0);
    }

    public void PanUp()
    {
        this.Move(0.0, this.Zoom * 0.1);
    }

    public void PanDown()
    {
        this.Move(0.0, -this.Zoom * 0.1);
    }

    public override string ToString()
    {
        // The labels map Scale to Zoom, Elevation to ViewX and Azimuth to ViewY.
        return string.Format("Scale: {0}, Elevation: {1}, Azimuth: {2}", this.Zoom, this.ViewX, this.ViewY);
    }
}
