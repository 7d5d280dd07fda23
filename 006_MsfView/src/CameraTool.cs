/*
 * Base class for mouse-driven camera tools on a LayeredCanvas. Assigning MapControl moves the
 * tool's mouse, drag, wheel and disposal subscriptions from the old control to the new one. Each
 * input event is forwarded to a virtual hook only while IsActive returns true. The wheel is
 * handled here for every tool: it zooms the current Camera, redraws the overlay and raises
 * Changed. Assigning Camera subscribes to a CameraController's Changed event, which is turned into
 * OnLayerChanged, and then calls OnCameraChanged so subclasses can re-resolve their concrete
 * camera.
 */
using System;
using System.Windows.Forms;

internal partial class CameraTool
{
    private const double MinScale = 1e-05;

    private const double MaxScale = 100000.0;

    /// <summary>
    /// Set once by each subclass constructor; the tools in this document pass Orbit, Globe and
    /// Planar.
    /// </summary>
    private readonly CameraKind cameraKind;

    /// <summary>
    /// Written only through SetMapControl, so event subscriptions always follow whichever control
    /// is stored here.
    /// </summary>
    private LayeredCanvas mapControl;

    private ICamera camera;

    private ZoomCamera zoom;

    protected CameraTool(CameraKind cameraKind)
    {
        this.cameraKind = cameraKind;
    }

    /// <summary>
    /// Raised through RaiseChanged, and also inline after a wheel zoom, once the tool has altered
    /// the camera.
    /// </summary>
    internal event EventHandler Changed;

    internal LayeredCanvas MapControl
    {
        get
        {
            return this.mapControl;
        }
        set
        {
            this.SetMapControl(value);
        }
    }

    internal ZoomCamera Zoom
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

    internal ICamera Camera
    {
        get
        {
            return this.camera;
        }
        set
        {
            this.SetCamera(value);
        }
    }

    /// <summary>
    /// Render-time entry point, gated by IsActive in the same way as the mouse handlers.
    /// </summary>
    internal void Apply(RenderEventArgs e)
    {
        if (this.IsActive())
        {
            this.OnApply(e);
        }
    }

    protected virtual void OnApply(RenderEventArgs e)
    {
    }

    protected virtual void OnMouseUp(MouseEventArgs e)
    {
    }

    protected virtual void OnDrag(MouseEventDetails e)
    {
    }

    protected virtual void OnLayerChanged()
    {
    }

    protected virtual void OnCameraChanged()
    {
    }

    protected void RaiseChanged()
    {
        // The delegate is copied to a local before the null test, so a handler removed between the
        // test and the call cannot turn the call into a null invocation.
        EventHandler eventHandler = this.Changed;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Only the reference is dropped. Because mapControl is then null, a later SetMapControl call
    /// skips unsubscribing from the disposed control.
    /// </summary>
    private void OnMapControlDisposed(object sender, EventArgs e)
    {
        this.mapControl = null;
    }

    private void OnMapControlMouseDown(object sender, MouseEventArgs e)
    {
        if (this.IsActive())
        {
            this.OnMouseDown(e);
        }
    }

    private void OnMapControlMouseUp(object sender, MouseEventArgs e)
    {
        if (this.IsActive())
        {
            this.OnMouseUp(e);
        }
    }

    private void OnMapControlMouseWheel(object sender, MouseEventArgs e)
    {
        if (!this.IsActive())
        {
            return;
        }
        // The zoom step comes from the raw wheel delta and acts on whatever ICamera is stored, not
        // on a subclass's resolved camera.
        ZoomInputHandler.HandleWheelZoom(e.Delta, this.camera);
        this.MapControl.DrawOverlay();
        EventHandler eventHandler = this.Changed;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Subscribed only for CameraController cameras; an active tool treats the controller's change
    /// as a layer change.
    /// </summary>
    private void OnControllerChanged(object sender, EventArgs e)
    {
        if (this.IsActive())
        {
            this.OnLayerChanged();
        }
    }

    private void SetMapControl(LayeredCanvas control)
    {
        // Returning early on the same control prevents a second subscription, which would make
        // every handler run twice per event.
        if (this.mapControl == control)
        {
            return;
        }
        if (this.mapControl != null)
        {
            this.mapControl.Disposed -= new EventHandler(this.OnMapControlDisposed);
            this.mapControl.MouseDown -= new MouseEventHandler(this.OnMapControlMouseDown);
            this.mapControl.MouseUp -= new MouseEventHandler(this.OnMapControlMouseUp);
            this.mapControl.Dragged -= new EventHandler<MouseEventDetails>(this.OnMapControlDragged);
            this.mapControl.MouseWheel -= new MouseEventHandler(this.OnMapControlMouseWheel);
        }
        // Passing null only detaches the tool from the previous control.
        if (control != null)
        {
            control.Disposed += new EventHandler(this.OnMapControlDisposed);
            control.MouseDown += new MouseEventHandler(this.OnMapControlMouseDown);
            control.MouseUp += new MouseEventHandler(this.OnMapControlMouseUp);
            control.Dragged += new EventHandler<MouseEventDetails>(this.OnMapControlDragged);
            control.MouseWheel += new MouseEventHandler(this.OnMapControlMouseWheel);
        }
        this.mapControl = control;
    }

    private void SetCamera(ICamera value)
    {
        // The equality guard avoids a duplicate controller subscription and a needless
        // OnCameraChanged call.
        if (this.camera == value)
        {
            return;
        }
        // Only a CameraController exposes the Changed event used here. Any other ICamera is stored
        // without a subscription.
        CameraController oldController = this.camera as CameraController;
        if (oldController != null)
        {
            oldController.Changed -= new EventHandler(this.OnControllerChanged);
        }
        CameraController newController = value as CameraController;
        if (newController != null)
        {
            newController.Changed += new EventHandler(this.OnControllerChanged);
        }
        this.camera = value;
        // Called after the field is assigned, so overrides such as ZoomTool's read the new Camera.
        this.OnCameraChanged();
    }
}
