/*
 * Wraps four camera objects behind one ICamera, so callers can switch between planar, globe, orbit
 * and zoom views while sending every command to one place. All four cameras are created with the
 * controller and live as long as it does. Active points at one of them and starts as Planar. View,
 * Resize and FitAll are pushed to all four cameras, while the zoom, rotate, pan and NorthUp
 * commands go only to Active.
 */
using System;
using System.ComponentModel;

public partial class CameraController : Component, ICamera
{
    private readonly ZoomCamera planar = new ZoomCamera();
    private readonly RotatingCamera globe = new RotatingCamera();
    private readonly OrbitCamera orbit = new OrbitCamera();
    private readonly ZoomCamera2 zoom = new ZoomCamera2();
    /// <summary>
    /// Only this class can change it. When it is null, the forwarding commands below do nothing.
    /// </summary>
    private ICamera active = null;

    public CameraController()
    {
        this.Active = this.Planar;
    }

    public event EventHandler<CameraChangedEventArgs> ViewChanged;

    public event EventHandler Changed;

    [DefaultValue(null)]
    public ISizeProvider View
    {
        // Reads back from Planar alone. This matches the other cameras as long as View is only
        // changed through this setter, which gives all four the same provider.
        get { return this.Planar.View; }
        set
        {
            this.Planar.View = value;
            this.Globe.View = value;
            this.Orbit.View = value;
            this.Zoom.View = value;
        }
    }

    public CameraKind CameraType
    {
        get
        {
            // Read once into a local so every type test sees the same camera. Falls through to
            // CameraKind.e when Active is null or is any other ICamera type.
            ICamera camera = this.Active;
            if (camera is ZoomCamera) { return CameraKind.a; }
            if (camera is RotatingCamera) { return CameraKind.b; }
            if (camera is OrbitCamera) { return CameraKind.c; }
            if (camera is ZoomCamera2) { return CameraKind.d; }
            return CameraKind.e;
        }
        set { this.SetCameraType(value); }
    }

    [Browsable(false)]
    public ZoomCamera Planar
    {
        get { return this.planar; }
    }

    [Browsable(false)]
    public RotatingCamera Globe
    {
        get { return this.globe; }
    }

    [Browsable(false)]
    public OrbitCamera Orbit
    {
        get { return this.orbit; }
    }

    [Browsable(false)]
    public ZoomCamera2 Zoom
    {
        get { return this.zoom; }
    }

    [Browsable(false)]
    public ICamera Active
    {
        get { return this.active; }
        private set { this.active = value; }
    }

    public void Resize()
    {
        this.Planar.Resize();
        this.Globe.Resize();
        this.Orbit.Resize();
        this.Zoom.Resize();
    }

    public void FitAll()
    {
        // Unlike AllView, this resets all four cameras, so switching to another camera afterwards
        // still shows the full extent.
        this.Planar.AllView();
        this.Globe.AllView();
        this.Orbit.AllView();
        this.Zoom.AllView();
    }

    public void AllView()
    {
        // The null-conditional call makes this command and those below it a no-op while no camera
        // is active.
        this.Active?.AllView();
    }

    public void ZoomIn()
    {
        this.Active?.ZoomIn();
    }

    public void ZoomOut()
    {
        this.Active?.ZoomOut();
    }

    public void ZoomInLittle()
    {
        this.Active?.ZoomInLittle();
    }

    public void ZoomOutLittle()
    {
        this.Active?.ZoomOutLittle();
    }

    public void ZoomInLarge()
    {
        this.Active?.ZoomInLarge();
    }

    public void ZoomOutLarge()
    {
        this.Active?.ZoomOutLarge();
    }

    public void RotateLeft()
    {
        this.Active?.RotateLeft();
    }

    public void RotateRight()
    {
        this.Active?.RotateRight();
    }

    public void RotateUp()
    {
        this.Active?.RotateUp();
    }

    public void RotateDown()
    {
        this.Active?.RotateDown();
    }

    public void NorthUp()
    {
        this.Active?.NorthUp();
    }

    public void PanLeft()
    {
        this.Active?.PanLeft();
    }

    public void PanRight()
    {
        this.Active?.PanRight();
    }

    public void PanUp()
    {
        this.Active?.PanUp();
    }

    public void PanDown()
    {
        this.Active?.PanDown();
    }

    public override string ToString()
    {
        // Gives an empty string rather than throwing when no camera is active.
        if (this.Active == null) { return string.Empty; }
        return this.Active.ToString();
    }
}
