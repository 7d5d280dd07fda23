/*
 * Holds the state of a zoom camera whose magnification is a single ZoomScale factor, together with
 * a heading and settable minimum and maximum ranges. Zoom commands only multiply or divide
 * ZoomScale by a fixed step. Rotation commands pass ±5 to f. Pan commands pass a tenth of the view
 * width to g, so View must be set before any pan. Clone copies the settings into a new instance
 * and then calls h on it.
 */
using System;
using System.ComponentModel;

public partial class ZoomCamera2 : Component, ICamera
{
    /// <summary>
    /// Zoom steps are ratios: zooming in divides ZoomScale and zooming out multiplies it, so ZoomIn
    /// followed by ZoomOut returns to the start apart from rounding. Starting from 1, ZoomIn gives
    /// about 0.833 and ZoomInLarge about 0.556.
    /// </summary>
    private const double ZoomStep = 1.20;
    private const double LittleZoomStep = 1.02;
    private const double LargeZoomStep = 1.80;

    private const double ExtraFactor = 2.5;
    private const double RotateStep = 5;
    private const double PanRatio = 0.1;

    private double initialRange = 36000000;
    private ISizeProvider view = null;
    private double heading = 0;
    private double zoomScale = 1;
    private double minimumRange = 0.001;
    private double maximumRange = 50000;

    [DefaultValue(null)]
    public ISizeProvider View
    {
        get { return this.view; }
        set { this.view = value; }
    }

    [Browsable(false)]
    public CameraKind CameraType
    {
        get { return CameraKind.d; }
    }

    [DefaultValue(1.0)]
    public double ZoomScale
    {
        get { return zoomScale; }
        private set { zoomScale = value; }
    }

    /// <summary>
    /// The DefaultValue matches the field initializer, so the designer treats 0.001 as unchanged.
    /// Keep the two in step if either one is edited, and do the same for MaximumRange.
    /// </summary>
    [DefaultValue(0.001)]
    public double MinimumRange
    {
        get { return this.minimumRange; }
        set { this.minimumRange = value; }
    }

    [DefaultValue(50000.0)]
    public double MaximumRange
    {
        get { return this.maximumRange; }
        set { this.maximumRange = value; }
    }

    [Browsable(false)]
    public double Heading
    {
        get { return heading; }
        set { heading = value; }
    }

    public ZoomCamera2 Clone()
    {
        ZoomCamera2 result = new ZoomCamera2()
        {
            View = View,
            Range = Range,
            bdy = this.bdy,
            zoomScale = this.zoomScale,
            i = this.i,
            j = this.j,
            initialRange = this.initialRange,
            MinimumRange = this.MinimumRange,
            MaximumRange = this.MaximumRange,
            Heading = this.Heading
        };
        // The initializer sets fields directly, so h is called once on the copy after every value
        // has been assigned.
        result.h();
        return result;
    }

    /// <summary>
    /// 拡大
    /// </summary>
    public void ZoomIn()
    {
        // Only the scale changes here. This method calls no other member and does not check the
        // range limits.
        this.ZoomScale /= ZoomStep;
    }

    /// <summary>
    /// 縮小
    /// </summary>
    public void ZoomOut()
    {
        this.ZoomScale *= ZoomStep;
    }

    /// <summary>
    /// 微拡大
    /// </summary>
    public void ZoomInLittle()
    {
        this.ZoomScale /= LittleZoomStep;
    }

    /// <summary>
    /// 微縮小
    /// </summary>
    public void ZoomOutLittle()
    {
        this.ZoomScale *= LittleZoomStep;
    }

    /// <summary>
    /// 大拡大
    /// </summary>
    public void ZoomInLarge()
    {
        this.ZoomScale /= LargeZoomStep;
    }

    /// <summary>
    /// 大縮小
    /// </summary>
    public void ZoomOutLarge()
    {
        this.ZoomScale *= LargeZoomStep;
    }

    /// <summary>
    /// 左回転
    /// </summary>
    public void RotateLeft()
    {
        // The signs are the reverse of OrbitCamera: Left passes +RotateStep and Right -RotateStep
        // as the first argument.
        this.f(RotateStep, 0);
    }

    /// <summary>
    /// 右回転
    /// </summary>
    public void RotateRight()
    {
        this.f(-RotateStep, 0);
    }

    /// <summary>
    /// 上回転
    /// </summary>
    public void RotateUp()
    {
        this.f(0, -RotateStep);
    }

    /// <summary>
    /// 下回転
    /// </summary>
    public void RotateDown()
    {
        this.f(0, RotateStep);
    }

    /// <summary>
    /// 左に移動
    /// </summary>
    public void PanLeft()
    {
        // The offset is View.Width * 0.1, for example 80 for a view 800 wide. View must be
        // non-null, or reading Width throws a NullReferenceException.
        this.g(View.Width * PanRatio, 0);
    }

    /// <summary>
    /// 右に移動
    /// </summary>
    public void PanRight()
    {
        this.g(View.Width * -PanRatio, 0);
    }

    /// <summary>
    /// 上に移動
    /// </summary>
    public void PanUp()
    {
        // Vertical pans also scale by View.Width rather than by the height, so one step is the
        // same length in both directions. Up passes a negative second argument.
        this.g(0, View.Width * -PanRatio);
    }

    /// <summary>
    /// 下に移動
    /// </summary>
    public void PanDown()
    {
        this.g(0, View.Width * PanRatio);
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    public override string ToString()
    {
        // Formats bdy, zoomScale, i and j with a format string fetched from StringLookup.a.
        return string.Format(StringLookup.a(26355), this.bdy, this.zoomScale, this.i, this.j);
    }
}
