using System;
namespace Msf.Geometry;

/// <summary>
/// A point (or vector) in the x-y plane. fge and j are second names of X and Y.
/// </summary>
public struct Point : IEquatable<Point>
{
    public double X;
    public double Y;

    public static readonly Point Zero = new Point(0, 0);
    public static readonly Point Origin = new Point(0, 0);
    public static readonly Point One = new Point(1, 1);
    public static readonly Point NaN = new Point(double.NaN, double.NaN);

    public Point(double x, double y) { X = x; Y = y; }

    public double fge { get => X; set => X = value; }
    public double j { get => Y; set => Y = value; }

    /// <summary>Equal within MathUtil's tolerance on each coordinate.</summary>
    public static bool AreEqual(in Point a, in Point b) => MathUtil.AreEqual(a.X, b.X) && MathUtil.AreEqual(a.Y, b.Y);
    public static bool b(in Point a, in Point c) => AreEqual(in a, in c);

    public static double Distance(in Point a, in Point b)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>The direction from one point towards another.</summary>
    public static Direction2D Direction(in Point from, in Point to) => Direction2D.FromVector(to.X - from.X, to.Y - from.Y);

    public static explicit operator Point3(Point p) => new Point3(p.X, p.Y, 0);

    public bool Equals(Point other) => X.Equals(other.X) && Y.Equals(other.Y);
    public override bool Equals(object obj) => obj is Point p && Equals(p);
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
    public override string ToString() => $"({X}, {Y})";
}
