/// <summary>
/// A Windows Forms user control that fills its client area with a MapCanvas. The canvas draws a
/// bitmap layer with a render layer as its overlay, both seen through one ZoomCamera, and uses an
/// ArcballNavigator linked to that camera as its mouse action. InitializeComponent creates and
/// links these objects, and the constructor then adds the layers and subscribes to canvas and layer
/// events. Each subscribed canvas or layer event is re-raised to this control's subscribers through
/// a private delegate field, which its event accessors update with a compare-exchange loop. Draw
/// calls and BackColor go straight to the canvas, and a canvas resize resizes the camera.
/// </summary>
public class MsfViewControl : System.Windows.Forms.UserControl, ISizeProvider, CameraSource, IDrawable {
    /// <summary>
    /// Invoked from the bitmap layer's Rendering event, not from any camera or navigator call.
    /// </summary>
    private System.EventHandler<RenderEventArgs> navigated;
    /// <summary>
    /// Invoked from the render layer's Rendering event.
    /// </summary>
    private System.EventHandler<RenderEventArgs> zoomed;
    private System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> overlayPaint;
    /// <summary>
    /// Invoked when the canvas raises LeftClicked.
    /// </summary>
    private System.EventHandler<MouseEventDetails> dragging;
    /// <summary>
    /// Invoked when the canvas raises RightClicked.
    /// </summary>
    private System.EventHandler<MouseEventDetails> dragEnded;
    /// <summary>
    /// Invoked when the canvas raises DoubleClicked.
    /// </summary>
    private System.EventHandler<MouseEventDetails> scrolled;
    /// <summary>
    /// Invoked when the canvas raises CursorResources.
    /// </summary>
    private System.EventHandler<MouseEventDetails> rotated;
    private System.EventHandler hovered;
    private System.EventHandler unhovered;
    private System.EventHandler<System.Windows.Forms.MouseEventArgs> pointerPressed;
    private System.EventHandler<System.Windows.Forms.MouseEventArgs> pointerReleased;
    private System.EventHandler<System.Windows.Forms.MouseEventArgs> pointerMoved;
    /// <summary>
    /// Stored and returned by the Action property only; the canvas's own Action is set to
    /// cameraAction in InitializeComponent and is not changed by this field.
    /// </summary>
    private IMouseTool action;
    /// <summary>
    /// Container passed to both layer constructors and disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Holds both the camera and the canvas and is set as the canvas's Action.
    /// </summary>
    private ArcballNavigator cameraAction;
    /// <summary>
    /// One camera shared by both layers and the navigator; its View is the canvas and its MinZoom
    /// is 0.0001.
    /// </summary>
    private ZoomCamera camera;
    private BitmapLayer bitmapLayer;
    private RenderLayer renderLayer;
    private MapCanvas canvas;
    /// <summary>
    /// InitializeComponent has to run first because it creates the canvas and layers that the
    /// following lines use; before that call the fields are null.
    /// </summary>
    public MsfViewControl()
    {
        this.InitializeComponent();
        // The bitmap layer goes in as a regular layer and the render layer as an overlay, so they
        // are handled through different canvas calls.
        this.canvas.AddLayer(this.bitmapLayer);
        this.canvas.AddOverlay(this.renderLayer);

        // These subscriptions route raw canvas input to the private delegate fields; each handler
        // below passes sender and arguments on unchanged.
        this.canvas.LeftClicked += new System.EventHandler<MouseEventDetails>(this.OnCanvasLeftClicked);
        this.canvas.RightClicked += new System.EventHandler<MouseEventDetails>(this.OnCanvasRightClicked);
        this.canvas.DoubleClicked += new System.EventHandler<MouseEventDetails>(this.OnCanvasDoubleClicked);
        this.canvas.CursorResources += new System.EventHandler<MouseEventDetails>(this.OnCanvasCursorResources);
        this.canvas.MouseEntered += new System.EventHandler(this.OnCanvasMouseEntered);
        this.canvas.MouseLeft += new System.EventHandler(this.OnCanvasMouseLeft);
        this.canvas.MousePressed += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.OnCanvasMousePressed);
        this.canvas.MouseReleased += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.OnCanvasMouseReleased);
        this.canvas.MouseMoved += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.OnCanvasMouseMoved);
        this.canvas.OverlayPaint += new System.EventHandler<DrawEventArgs<System.Drawing.Graphics>>(this.OnCanvasOverlayPaint);

        // Layer Rendering events are the only source of Navigated and Zoomed.
        this.bitmapLayer.Rendering += new System.EventHandler<RenderEventArgs>(this.OnBitmapLayerRendering);
        this.renderLayer.Rendering += new System.EventHandler<RenderEventArgs>(this.OnRenderLayerRendering);
    }

    /// <summary>
    /// Raised each time the bitmap layer raises Rendering, with the layer's sender and arguments
    /// passed through.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<RenderEventArgs> Navigated
    {
        add
        {
            // Snapshot of the current handler list, used as the expected value for the
            // compare-exchange below.
            System.EventHandler<RenderEventArgs> bh = this.navigated;

            System.EventHandler<RenderEventArgs> be;
            do
            {
                be = bh;
                // Combine returns a new delegate and leaves be unchanged, so the field is only
                // ever swapped as a whole; combining onto a null field yields value itself.
                System.EventHandler<RenderEventArgs> bf = (System.EventHandler<RenderEventArgs>)System.Delegate.Combine(be, value);
                // CompareExchange writes bf only if the field still holds be, and returns whatever
                // it held; a different result means another thread changed it in between, so the
                // loop retries with that newer list as its base.
                bh = System.Threading.Interlocked.CompareExchange(ref this.navigated, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<RenderEventArgs> bh = this.navigated;

            System.EventHandler<RenderEventArgs> be;
            do
            {
                be = bh;
                // Remove drops the last matching entry; if value was never added the list comes
                // back unchanged, and removing the only handler gives null, which the raise sites
                // check for.
                System.EventHandler<RenderEventArgs> bf = (System.EventHandler<RenderEventArgs>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.navigated, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Raised each time the render layer raises Rendering; it uses the same lock-free add and
    /// remove pattern as Navigated.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<RenderEventArgs> Zoomed
    {
        add
        {
            System.EventHandler<RenderEventArgs> bh = this.zoomed;

            System.EventHandler<RenderEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<RenderEventArgs> bf = (System.EventHandler<RenderEventArgs>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.zoomed, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<RenderEventArgs> bh = this.zoomed;

            System.EventHandler<RenderEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<RenderEventArgs> bf = (System.EventHandler<RenderEventArgs>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.zoomed, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Lets subscribers paint on the canvas overlay with the Graphics carried in the canvas's draw
    /// arguments.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> OverlayPaint
    {
        add
        {
            System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> bh = this.overlayPaint;
            System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> be;
            do
            {
                be = bh;
                System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> bf = (System.EventHandler<DrawEventArgs<System.Drawing.Graphics>>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.overlayPaint, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> bh = this.overlayPaint;

            System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> be;
            do
            {
                be = bh;
                System.EventHandler<DrawEventArgs<System.Drawing.Graphics>> bf = (System.EventHandler<DrawEventArgs<System.Drawing.Graphics>>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.overlayPaint, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas LeftClicked event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<MouseEventDetails> Dragging
    {
        add
        {
            System.EventHandler<MouseEventDetails> bh = this.dragging;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.dragging, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<MouseEventDetails> bh = this.dragging;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.dragging, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas RightClicked event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<MouseEventDetails> DragEnded
    {
        add
        {
            System.EventHandler<MouseEventDetails> bh = this.dragEnded;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.dragEnded, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<MouseEventDetails> bh = this.dragEnded;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.dragEnded, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas DoubleClicked event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<MouseEventDetails> Scrolled
    {
        add
        {
            System.EventHandler<MouseEventDetails> bh = this.scrolled;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.scrolled, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<MouseEventDetails> bh = this.scrolled;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.scrolled, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas CursorResources event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler<MouseEventDetails> Rotated
    {
        add
        {
            System.EventHandler<MouseEventDetails> bh = this.rotated;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.rotated, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<MouseEventDetails> bh = this.rotated;

            System.EventHandler<MouseEventDetails> be;
            do
            {
                be = bh;
                System.EventHandler<MouseEventDetails> bf = (System.EventHandler<MouseEventDetails>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.rotated, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas MouseEntered event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler Hovered
    {
        add
        {
            System.EventHandler bh = this.hovered;

            System.EventHandler be;
            do
            {
                be = bh;
                System.EventHandler bf = (System.EventHandler)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.hovered, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler bh = this.hovered;

            System.EventHandler be;
            do
            {
                be = bh;
                System.EventHandler bf = (System.EventHandler)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.hovered, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Fed by the canvas MouseLeft event.
    /// </summary>
    [System.ComponentModel.Category("MsfView")]
    public event System.EventHandler Unhovered
    {
        add
        {
            System.EventHandler bh = this.unhovered;

            System.EventHandler be;
            do
            {
                be = bh;
                System.EventHandler bf = (System.EventHandler)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.unhovered, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler bh = this.unhovered;

            System.EventHandler be;
            do
            {
                be = bh;
                System.EventHandler bf = (System.EventHandler)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.unhovered, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Hidden from the property grid and editor lists; it attaches to the UserControl's own Click
    /// and not to any canvas event.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public new event System.EventHandler Click
    {
        add
        {
            base.Click += value;
        }
        remove
        {
            base.Click -= value;
        }
    }

    /// <summary>
    /// Also hidden; subscribing attaches to the base DoubleClick event, not to the canvas
    /// DoubleClicked event that feeds Scrolled.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public event System.EventHandler DoubleTapped
    {
        add
        {
            base.DoubleClick += value;
        }
        remove
        {
            base.DoubleClick -= value;
        }
    }

    /// <summary>
    /// Internal, so only this assembly can subscribe; it passes on the canvas MousePressed
    /// arguments as plain MouseEventArgs.
    /// </summary>
    internal event System.EventHandler<System.Windows.Forms.MouseEventArgs> PointerPressed
    {
        add
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerPressed;

            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerPressed, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerPressed;

            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerPressed, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Internal counterpart fed by the canvas MouseReleased event.
    /// </summary>
    internal event System.EventHandler<System.Windows.Forms.MouseEventArgs> PointerReleased
    {
        add
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerReleased;

            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerReleased, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerReleased;
            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerReleased, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// Internal counterpart fed by the canvas MouseMoved event, raised on every move the canvas
    /// reports.
    /// </summary>
    internal event System.EventHandler<System.Windows.Forms.MouseEventArgs> PointerMoved
    {
        add
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerMoved;

            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Combine(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerMoved, bf, be);
            } while (bh != be);
        }
        remove
        {
            System.EventHandler<System.Windows.Forms.MouseEventArgs> bh = this.pointerMoved;

            System.EventHandler<System.Windows.Forms.MouseEventArgs> be;
            do
            {
                be = bh;
                System.EventHandler<System.Windows.Forms.MouseEventArgs> bf = (System.EventHandler<System.Windows.Forms.MouseEventArgs>)System.Delegate.Remove(be, value);
                bh = System.Threading.Interlocked.CompareExchange(ref this.pointerMoved, bf, be);
            } while (bh != be);
        }
    }

    /// <summary>
    /// The colour lives on the canvas, so reading it returns the canvas value and not one kept by
    /// the UserControl base; sealed so subclasses cannot change where it is stored.
    /// </summary>
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "White")]
    public sealed override System.Drawing.Color BackColor
    {
        get
        {
            return this.canvas.BackColor;
        }

        set
        {
            this.canvas.BackColor = value;
        }
    }

    /// <summary>
    /// The same instance the layers and navigator use, so zoom or view changes made through it
    /// affect both layers.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public ZoomCamera Camera
    {
        get
        {
            return this.camera;
        }
    }

    /// <summary>
    /// Exposes the navigator the canvas uses as its action.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public ArcballNavigator CameraAction
    {
        get
        {
            return this.cameraAction;
        }
    }

    /// <summary>
    /// Setting this only stores the tool; canvas input keeps going to cameraAction.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public IMouseTool Action
    {
        get
        {
            return this.action;
        }

        set
        {
            this.action = value;
        }
    }

    /// <summary>
    /// The mouse position on the canvas.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public System.Drawing.Point MouseLocation
    {
        // Read from the canvas, so the point is in canvas coordinates.
        get
        {
            return this.canvas.MouseLocation;
        }
    }

    /// <summary>
    /// Uses this control's client size; since the canvas is docked Fill, this normally equals the
    /// canvas size.
    /// </summary>
    int ISizeProvider.Width
    {
        get
        {
            return this.ClientSize.Width;
        }
    }

    int ISizeProvider.Height
    {
        get
        {
            return this.ClientSize.Height;
        }
    }
    /// <summary>
    /// Delegates to the canvas draw.
    /// </summary>
    public void Draw()
    {
        this.canvas.Draw();
    }

    public void Redraw()
    {
        // Redraw only resets the canvas buffer here, leaving any repaint to the canvas.
        this.canvas.ResetBuffer();
    }

    /// <summary>
    /// Delegates to the canvas overlay draw, which in turn raises OverlayPaint through the canvas
    /// event.
    /// </summary>
    public void DrawOverlay()
    {
        this.canvas.DrawOverlay();
    }

    /// <summary>
    /// Subscribed to canvas Resize in InitializeComponent; keeps the camera matched to the canvas
    /// size and skips the call while camera is null.
    /// </summary>
    private void OnCanvasResize(object sender, System.EventArgs e)
    {
        if (this.camera != null)
        {
            this.camera.Resize();
        }
    }

    /// <summary>
    /// The components container is the one given to both layers; base.Dispose runs whether or not
    /// disposing is true and disposes child controls such as the canvas.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if ((this.components != null))
            {
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds the control in a fixed order: all objects are created first, then canvas
    /// initialization and layout are suspended while the navigator, camera and layers are linked,
    /// so the camera and canvas point at each other before the canvas is placed. The camera gets
    /// MinZoom 0.0001 and View set to the canvas, the canvas gets the navigator as its action and
    /// is docked to fill, both layers get the camera as their MapView with DrawFinished false, and
    /// the Resize handler is attached before EndInit and ResumeLayout finish setup.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.cameraAction = new ArcballNavigator();
        this.camera = new ZoomCamera();
        this.canvas = new MapCanvas();
        this.bitmapLayer = new BitmapLayer(this.components);
        this.renderLayer = new RenderLayer(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.canvas)).BeginInit();
        this.SuspendLayout();
        this.cameraAction.Camera = this.camera;
        this.cameraAction.Canvas = this.canvas;
        this.camera.MinZoom = 0.0001;
        this.camera.View = this.canvas;
        this.canvas.Action = this.cameraAction;
        this.canvas.Cursor = System.Windows.Forms.Cursors.Cross;
        this.canvas.Dock = System.Windows.Forms.DockStyle.Fill;
        this.canvas.Location = new System.Drawing.Point(0, 0);
        this.canvas.Name = "glControl1";
        this.canvas.Size = new System.Drawing.Size(150, 150);
        this.canvas.IsPaused = false;
        this.canvas.TabIndex = 0;
        this.canvas.Text = "glControl1";
        this.canvas.Resize += new System.EventHandler(this.OnCanvasResize);
        this.bitmapLayer.MapView = this.camera;
        this.bitmapLayer.DrawFinished = false;
        this.renderLayer.MapView = this.camera;
        this.renderLayer.DrawFinished = false;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.canvas);
        this.Name = "MsfViewControl";
        ((System.ComponentModel.ISupportInitialize)(this.canvas)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// A canvas left click is raised to Dragging subscribers with the same sender and details.
    /// </summary>
    private void OnCanvasLeftClicked(object sender, MouseEventDetails e)
    {
        this.dragging?.Invoke(sender, e);
    }

    /// <summary>
    /// A canvas right click is raised to DragEnded subscribers.
    /// </summary>
    private void OnCanvasRightClicked(object sender, MouseEventDetails e)
    {
        this.dragEnded?.Invoke(sender, e);
    }

    /// <summary>
    /// A canvas double click is raised to Scrolled subscribers.
    /// </summary>
    private void OnCanvasDoubleClicked(object sender, MouseEventDetails e)
    {
        this.scrolled?.Invoke(sender, e);
    }

    /// <summary>
    /// The canvas CursorResources event is raised to Rotated subscribers.
    /// </summary>
    private void OnCanvasCursorResources(object sender, MouseEventDetails e)
    {
        this.rotated?.Invoke(sender, e);
    }

    /// <summary>
    /// Raises Hovered when the pointer enters the canvas.
    /// </summary>
    private void OnCanvasMouseEntered(object sender, System.EventArgs e)
    {
        this.hovered?.Invoke(sender, e);
    }

    /// <summary>
    /// Raises Unhovered when the pointer leaves the canvas.
    /// </summary>
    private void OnCanvasMouseLeft(object sender, System.EventArgs e)
    {
        this.unhovered?.Invoke(sender, e);
    }

    /// <summary>
    /// Forwards the canvas press arguments to the internal PointerPressed subscribers.
    /// </summary>
    private void OnCanvasMousePressed(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.pointerPressed?.Invoke(sender, e);
    }

    /// <summary>
    /// Forwards the canvas release arguments to PointerReleased subscribers.
    /// </summary>
    private void OnCanvasMouseReleased(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.pointerReleased?.Invoke(sender, e);
    }

    /// <summary>
    /// Forwards canvas move arguments to PointerMoved subscribers.
    /// </summary>
    private void OnCanvasMouseMoved(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.pointerMoved?.Invoke(sender, e);
    }

    /// <summary>
    /// Hands the canvas overlay Graphics to OverlayPaint subscribers; with none subscribed, nothing
    /// extra is drawn.
    /// </summary>
    private void OnCanvasOverlayPaint(object sender, DrawEventArgs<System.Drawing.Graphics> e)
    {
        if ((this.overlayPaint != null))
        {
            this.overlayPaint(sender, e);
        }
    }

    /// <summary>
    /// Turns each bitmap layer render into a Navigated notification.
    /// </summary>
    private void OnBitmapLayerRendering(object sender, RenderEventArgs e)
    {
        if ((this.navigated != null))
        {
            this.navigated(sender, e);
        }
    }

    /// <summary>
    /// Turns each render layer render into a Zoomed notification.
    /// </summary>
    private void OnRenderLayerRendering(object sender, RenderEventArgs e)
    {
        if ((this.zoomed != null))
        {
            this.zoomed(sender, e);
        }
    }
}
