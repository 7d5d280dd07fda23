using System;
namespace Msf.Geometry;

/// <summary>
/// A point (or vector) in space. fhr, fhs and fht are second names of X, Y and Z.
/// </summary>
public struct Point3 : IEquatable<Point3>
{
    public double X;
    public double Y;
    public double Z;

    public static readonly Point3 Origin = new Point3(0, 0, 0);
    /// <summary>The origin, (0, 0, 0).</summary>
    public static readonly Point3 fhj = new Point3(0, 0, 0);
    /// <summary>Low corner of the unit box, (0, 0, 0).</summary>
    public static readonly Point3 fho = new Point3(0, 0, 0);
    /// <summary>High corner of the unit box, (1, 1, 1).</summary>
    public static readonly Point3 fhp = new Point3(1, 1, 1);

    public Point3(double x, double y, double z) { X = x; Y = y; Z = z; }

    public double fhr { get => X; set => X = value; }
    public double fhs { get => Y; set => Y = value; }
    public double fht { get => Z; set => Z = value; }

    /// <summary>The projection onto the x-y plane.</summary>
    public Point XY => new Point(X, Y);

    public static double Dot(in Point3 a, in Point3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    public static Point3 Abs(in Point3 p) => new Point3(Math.Abs(p.X), Math.Abs(p.Y), Math.Abs(p.Z));

    public static double DistanceSquared(in Point3 a, in Point3 b)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
        return dx * dx + dy * dy + dz * dz;
    }

    public static double Distance(in Point3 a, in Point3 b) => Math.Sqrt(DistanceSquared(in a, in b));
    public static double i(Point3 a, Point3 b) => Distance(in a, in b);

    /// <summary>Equal within MathUtil's tolerance on each coordinate.</summary>
    public static bool AreEqual(Point3 a, Point3 b) => MathUtil.AreEqual(a.X, b.X) && MathUtil.AreEqual(a.Y, b.Y) && MathUtil.AreEqual(a.Z, b.Z);
    public static bool c(in Point3 a, in Point3 b) => AreEqual(a, b);

    public bool Equals(Point3 other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    public override bool Equals(object obj) => obj is Point3 p && Equals(p);
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
    public override string ToString() => $"({X}, {Y}, {Z})";
}
