using System;
namespace Msf.Geometry;

/// <summary>
/// Sphere given by its center and radius
/// </summary>
public partial struct Sphere : IEquatable<Sphere>
{
    /// <summary>
    /// The position of the sphere's center
    /// </summary>
    public Point3 Center;

    /// <summary>
    /// Radius
    /// </summary>
    public double Radius;

    /// <summary>
    /// Radius is stored as given, with no check for negative or NaN values.
    /// </summary>
    public Sphere(in Point3 center, double radius)
    {
        this.Center = center;
        this.Radius = radius;
    }

    public Sphere(double x, double y, double z, double radius)
    {
        { Center.X = x; Center.Y = y; Center.Z = z; this.Radius = radius; }
    }

    /// <summary>
    /// Determines if the specified point falls within this sphere.
    /// </summary>
    /// <param name="x">x coordinate</param>
    /// <param name="y">y coordinate</param>
    /// <param name="z">z coordinate</param>
    /// <returns>true if the point is contained within</returns>
    public bool Contains(double x, double y, double z) { return BoxMath.SphereContains(x, y, z, in this); }

    /// <summary>
    /// Determines if the specified point falls within this sphere.
    /// </summary>
    /// <param name="point">position of query</param>
    /// <returns>true if the point is contained within</returns>
    public bool Contains(Point3 point) { return BoxMath.SphereContainsPoint(in point, in this); }

    /// <inheritdoc />
    public bool Equals(Sphere other)
    {
        // Exact comparison with no tolerance. double.Equals counts NaN as equal to NaN, so a
        // NaN-radius sphere still equals itself.
        return Center.Equals(other.Center) &&
               Radius.Equals(other.Radius);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Built from the same fields Equals compares, so equal spheres always hash alike.
        return Center.GetHashCode() ^ Radius.GetHashCode();
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Gives the centre, then "±", then the radius, e.g. "… ± 2.5".
        return string.Format("{0} ± {1}", Center, Radius);
    }
}
