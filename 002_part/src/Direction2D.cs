using System;
namespace Msf.Geometry;

/// <summary>
/// A direction in the x-y plane, held as an angle in radians counterclockwise from the x axis.
/// o_ and n_ are second names of Sin and Cos.
/// </summary>
public struct Direction2D : IEquatable<Direction2D>
{
    public double Radians;

    private Direction2D(double radians) { Radians = radians; }

    public double Sin => Math.Sin(Radians);
    public double Cos => Math.Cos(Radians);
    public double o_ => Sin;
    public double n_ => Cos;

    /// <summary>The same direction with its angle in [0, 2π).</summary>
    public Direction2D Normalized
    {
        get
        {
            double r = Radians % (2 * Math.PI);
            if (r < 0) r += 2 * Math.PI;
            return new Direction2D(r >= 2 * Math.PI ? 0 : r);
        }
    }

    public static Direction2D FromRadians(double radians) => new Direction2D(radians);
    public static Direction2D FromVector(double dx, double dy) => new Direction2D(Math.Atan2(dy, dx));
    public static Direction2D FromXY(double x, double y) => FromVector(x, y);

    /// <summary>True when d lies on the counterclockwise sweep from start to end (ends included).</summary>
    public static bool IsWithin(Direction2D start, Direction2D end, Direction2D d)
    {
        double s = start.Normalized.Radians, e = end.Normalized.Radians, a = d.Normalized.Radians;
        double sweep = e - s;
        if (sweep < 0) sweep += 2 * Math.PI;
        if (sweep == 0 && end.Radians != start.Radians) sweep = 2 * Math.PI;
        double offset = a - s;
        if (offset < 0) offset += 2 * Math.PI;
        return MathUtil.IsLessOrEqual(offset, sweep) || MathUtil.AreEqual(offset, 2 * Math.PI);
    }

    public static Direction2D operator +(Direction2D a, Direction2D b) => new Direction2D(a.Radians + b.Radians);
    public static bool operator <(Direction2D a, Direction2D b) => a.Radians < b.Radians;
    public static bool operator >(Direction2D a, Direction2D b) => a.Radians > b.Radians;

    /// <summary>The angle in degrees (MsfView's drawer steps arcs by whole degrees).</summary>
    public double Double => Radians * 180.0 / Math.PI;

    /// <summary>An angle is usable when it is a finite number.</summary>
    public bool Visible => !double.IsNaN(Radians) && !double.IsInfinity(Radians);

    public bool Equals(Direction2D other) => Radians.Equals(other.Radians);
    public override bool Equals(object obj) => obj is Direction2D d && Equals(d);
    public override int GetHashCode() => Radians.GetHashCode();
}

/// <summary>Angle helpers; whole-degree arguments.</summary>
public static class Angles
{
    public static readonly Direction2D Zero = Direction2D.FromRadians(0);
    public static readonly Direction2D FullTurn = Direction2D.FromRadians(2 * Math.PI);
    public static Direction2D FromDegrees(int degrees) => Direction2D.FromRadians(degrees * Math.PI / 180);
    public static double Sin(int degrees) => Math.Sin(degrees * Math.PI / 180);
    public static double Cos(int degrees) => Math.Cos(degrees * Math.PI / 180);
}

public static class AngleConstants
{
    public static readonly Direction2D RightAngle = Direction2D.FromRadians(Math.PI / 2);
}

/// <summary>Sine (c) and cosine (b) of whole degrees.</summary>
public static class af
{
    public static double c(int degrees) => Angles.Sin(degrees);
    public static double b(int degrees) => Angles.Cos(degrees);
}

/// <summary>A rotation of space; only a turn about the z axis is set by callers.</summary>
public class Rotation
{
    private double sin, cos = 1;

    public void SetRotationZ(Direction2D angle)
    {
        sin = angle.Sin;
        cos = angle.Cos;
    }

    public Point3 Transform(in Point3 p) => new Point3(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z);
}
