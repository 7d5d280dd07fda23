/*
 * Holds the state of an orbiting camera: yaw and pitch angles, a distance, X and Y offsets, and
 * the View it is sized against. Rotation commands pass a fixed step of 5 to e, and pan commands
 * pass PanSpeed to h; the sign of the argument picks the direction. NorthUp, Resize, Clone and the
 * Distance setter change state and then call i. Only code inside the class can write PanSpeed, Yaw
 * and Pitch.
 */
using System;
using System.ComponentModel;

public partial class OrbitCamera : Component, ICamera
{
    private const double FineStep = 0.1;
    private const double DivisionCount = 4;
    private const double RotateStep = 5;
    private const double PanRatio = 0.05;
    /// <summary>
    /// With DivisionCount at 4 this is 90 / 4 = 22.5.
    /// </summary>
    private readonly double divisionAngle = 90 / DivisionCount;

    private double yaw = 0;
    private double pitch = 0;
    private ISizeProvider view = null;
    private double offsetY = 0;
    /// <summary>
    /// Starts at 90. Writing through Distance also runs i, but writing this field directly does
    /// not.
    /// </summary>
    private double distance = 90;
    private double panSpeed = 0;
    private double offsetX = 0;

    [DefaultValue(null)]
    public ISizeProvider View
    {
        get { return view; }
        set { view = value; }
    }

    [Browsable(false)]
    public CameraKind CameraType
    {
        get { return CameraKind.c; }
    }

    public double Distance
    {
        get { return distance; }
        set
        {
            distance = value;
            this.i();
        }
    }

    [Browsable(false)]
    public double PanSpeed
    {
        get { return panSpeed; }
        private set { panSpeed = value; }
    }

    [Browsable(false)]
    public double Yaw
    {
        get { return yaw; }
        private set { yaw = value; }
    }

    [Browsable(false)]
    public double Pitch
    {
        get { return pitch; }
        private set { pitch = value; }
    }

    [Browsable(false)]
    public double OffsetX
    {
        get { return offsetX; }
        set { offsetX = value; }
    }

    [Browsable(false)]
    public double OffsetY
    {
        get { return offsetY; }
        set { offsetY = value; }
    }

    public OrbitCamera Clone()
    {
        OrbitCamera result = new OrbitCamera()
        {
            View = View,
            Range = Range,
            bdp = this.bdp,
            distance = this.distance,
            u = this.u,
            PanSpeed = this.PanSpeed,
            Yaw = this.Yaw,
            Pitch = this.Pitch,
            OffsetX = this.OffsetX,
            OffsetY = this.OffsetY
        };
        // The initializer writes fields and private setters directly and so skips the call to i in
        // Distance. i therefore runs once here, after every value is in place.
        result.i();
        return result;
    }

    public void Resize()
    {
        this.i();
    }

    /// <summary>
    /// 左回転
    /// </summary>
    public void RotateLeft()
    {
        // Left passes -RotateStep and Right +RotateStep as the first argument. Up and Down use the
        // second argument, with -5 and +5.
        this.e(-RotateStep, 0);
    }

    /// <summary>
    /// 右回転
    /// </summary>
    public void RotateRight()
    {
        this.e(RotateStep, 0);
    }

    /// <summary>
    /// 上回転
    /// </summary>
    public void RotateUp()
    {
        this.e(0, -RotateStep);
    }

    /// <summary>
    /// 下回転
    /// </summary>
    public void RotateDown()
    {
        this.e(0, RotateStep);
    }

    /// <summary>
    /// 北が上になる
    /// </summary>
    public void NorthUp()
    {
        // Only Pitch is reset; Yaw keeps its value.
        this.Pitch = 0;
        this.i();
    }

    /// <summary>
    /// 左に移動
    /// </summary>
    public void PanLeft()
    {
        // The step size is PanSpeed. Vertical pans pass a positive second argument for up, which
        // is the opposite sign to RotateUp.
        this.h(-this.PanSpeed, 0);
    }

    /// <summary>
    /// 右に移動
    /// </summary>
    public void PanRight()
    {
        this.h(this.PanSpeed, 0);
    }

    /// <summary>
    /// 上に移動
    /// </summary>
    public void PanUp()
    {
        this.h(0, this.PanSpeed);
    }

    /// <summary>
    /// 下に移動
    /// </summary>
    public void PanDown()
    {
        this.h(0, -this.PanSpeed);
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    public override string ToString()
    {
        // Formats bdo, Yaw and Pitch with a format string fetched from StringLookup.a.
        return string.Format(StringLookup.a(26278), this.bdo, this.Yaw, this.Pitch);
    }
}
