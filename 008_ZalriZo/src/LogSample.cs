/*
 * Mutable record for one logged sample: a long time stamp, X/Y/Z position, roll, pitch and
 * heading, a SampleKind value, an intensity, a range and a byte of flags. Each property only reads
 * or writes its backing field with no checks. Any value, such as NaN or a negative range, is
 * stored as given.
 */
using System;
using SampleKind = Msf.Geometry.Point3;

class LogSample
{
    /// <summary>
    /// Time is the key that SampleIndex.FindNearest binary-searches on, so samples in an index need
    /// ascending Time values.
    /// </summary>
    private long _time;
    private double _x;
    private double _y;
    private double _z;
    private double _roll;
    private double _pitch;
    private double _heading;
    private SampleKind _kind;
    private float _intensity;
    private double _range;
    private byte _flags;

    internal long Time
    {
        get { return _time; }
        set { _time = value; }
    }

    internal double X
    {
        get { return _x; }
        set { _x = value; }
    }

    internal double Y
    {
        get { return _y; }
        set { _y = value; }
    }

    internal double Z
    {
        get { return _z; }
        set { _z = value; }
    }

    internal double Roll
    {
        get { return _roll; }
        set { _roll = value; }
    }

    internal double Pitch
    {
        get { return _pitch; }
        set { _pitch = value; }
    }

    internal double Heading
    {
        get { return _heading; }
        set { _heading = value; }
    }

    internal SampleKind Kind
    {
        get { return _kind; }
        set { _kind = value; }
    }

    internal float Intensity
    {
        get { return _intensity; }
        set { _intensity = value; }
    }

    internal double Range
    {
        get { return _range; }
        set { _range = value; }
    }

    internal byte Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }
}
