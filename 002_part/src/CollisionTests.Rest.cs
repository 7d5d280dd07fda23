namespace Msf.Geometry;

/// <summary>
/// The rest of CollisionTests: the line tests that other methods call and no file held.
/// </summary>
public static partial class CollisionTests
{
    /// <summary>
    /// Closest approach of the two rays' infinite lines, each taken from its origin through
    /// origin + direction; true with the midpoint of the closest points when they lie within
    /// maxDistance.
    /// </summary>
    public static bool RayRayIntersect(in Pose first, in Pose second, out Point3 hit, double maxDistance = 0)
    {
        return SegmentSegmentDistanceCheck(BoxMath.f(in first), BoxMath.f(in second), out hit, maxDistance);
    }

    /// <summary>
    /// Where the infinite line through the segment meets the triangle (edges included). A line
    /// parallel to the triangle's plane gives false.
    /// </summary>
    public static bool LineTriangleIntersect(in Box32 segment, in Triangle2 triangle, out Point3 hit)
    {
        Point3 d = segment.Direction;
        Point3 e1 = new Point3(triangle.B.X - triangle.A.X, triangle.B.Y - triangle.A.Y, triangle.B.Z - triangle.A.Z);
        Point3 e2 = new Point3(triangle.C.X - triangle.A.X, triangle.C.Y - triangle.A.Y, triangle.C.Z - triangle.A.Z);
        Point3 p = Cross(in d, in e2);
        double det = Point3.Dot(in e1, in p);
        hit = Point3.Origin;
        if (MathUtil.IsZero(det))
        {
            return false;
        }
        Point3 s = new Point3(segment.Start.X - triangle.A.X, segment.Start.Y - triangle.A.Y, segment.Start.Z - triangle.A.Z);
        double u = Point3.Dot(in s, in p) / det;
        Point3 q = Cross(in s, in e1);
        double v = Point3.Dot(in d, in q) / det;
        if (u < 0 || v < 0 || u + v > 1)
        {
            return false;
        }
        hit = BoxMath.LerpPoints(in segment.Start, in segment.End, Point3.Dot(in e2, in q) / det);
        return true;
    }

    private static Point3 Cross(in Point3 a, in Point3 b) => new Point3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
}
