using System;
using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>
/// The rest of BoxMath: the second names callers use for existing methods, and the methods the
/// other parts call that no file held.
/// </summary>
public static partial class BoxMath
{
    public static Box3 au(in Box3 source) => NormalizeBox(in source);
    public static bool dc(double px, double py, double pz, in Box3 box) => IsCoordsInBox(px, py, pz, in box);
    public static bool dd(in Point3 point, in Box3 box) => IsPointInBox(in point, in box);
    public static bool PointInBox(in Point3 point, in Box3 box) => IsPointInBox(in point, in box);
    public static bool SphereContains(double px, double py, double pz, in Sphere sphere) => IsPointInSphere(px, py, pz, in sphere);
    public static bool SphereContainsPoint(in Point3 point, in Sphere sphere) => IsPointInSphereVector(in point, in sphere);
    public static bool PointInSphere(in Point3 point, in Sphere sphere) => IsPointInSphereVector(in point, in sphere);
    public static Point3 aq(in Quad3 quad) => QuadCenter(in quad);
    public static Box3 ay(IList<Point3> points) => PointListBounds(in points);
    public static Box3 BoundsOfPoints(in IList<Point3> points) => PointListBounds(in points);
    public static Rectangle ToRectangle(in Box3 box) => BoxToRect(in box);
    public static Pose e(in Box32 segment) => ToRay(in segment);
    /// <summary>The segment from the ray's origin to origin + direction (the inverse of ToRay).</summary>
    public static Box32 f(in Pose ray) => new Box32(in ray.Origin, ray.PointAt(1));
    public static Point3 bp(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz) => Interpolator(x1, y1, z1, x2, y2, z2, px, py, pz);
    public static Point3 ClosestPointOnSegment(in Box32 segment, in Point3 point) => SegmentClosestPointToPoint(in segment, in point);
    public static Point3 ClosestPointOnLine(in Box32 segment, in Point3 point) => ProjectPointOnSegmentVector(in segment, in point);
    public static Point3 ClosestPointOnRay(in Pose ray, in Point3 point) => RayClosestPointTo(in ray, in point);
    public static Point3 ClosestPointOnPlane(in Plane plane, in Point3 point) => PlaneProjectPointVector(in plane, in point);
    public static Point3 ClosestPointOnBox(in Box3 box, in Point3 point) => ClampPointToBoxBoundsVector(in box, in point);
    public static Point3 ClosestPointOnTriangle(in Triangle2 triangle, in Point3 point) => TriangleClosestPoint(in triangle, in point);
    public static Orientation ClassifyPoint(in Plane plane, in Point3 point) => PlaneSideOfVector(in plane, in point);
    public static bool PointWithinBounds(in Point3 point, in Point3 corner1, in Point3 corner2) => IsPointInBoxOfPoints(in point, in corner1, in corner2);
    /// <summary>PlaneDistance already gives the squared value.</summary>
    public static double DistanceSquaredToPlane(in Point3 point, in Plane plane) => PlaneDistance(in point, in plane);

    /// <summary>
    /// 射线上离指定点最近的点；投影落在射线上时返回true。Behind the origin the origin is returned,
    /// with true only when the projection lands exactly on it.
    /// </summary>
    public static bool TryGetRayClosestPointCoords(in Pose ray, double px, double py, double pz, out Point3 result)
    {
        double dot = ray.Direction.X * (px - ray.Origin.X) + ray.Direction.Y * (py - ray.Origin.Y) + ray.Direction.Z * (pz - ray.Origin.Z);
        if (dot <= 0d)
        {
            result = ray.Origin;
            return dot == 0d;
        }
        result = ray.PointAt(dot / Point3.Dot(in ray.Direction, in ray.Direction));
        return true;
    }

    /// <summary>
    /// 三角形上离指定点最近的点 (vertex, edge or face region, by barycentric tests).
    /// </summary>
    public static Point3 TriangleClosestPoint(in Triangle2 triangle, in Point3 point)
    {
        Point3 a = triangle.A, b = triangle.B, c = triangle.C;
        Point3 ab = new Point3(b.X - a.X, b.Y - a.Y, b.Z - a.Z);
        Point3 ac = new Point3(c.X - a.X, c.Y - a.Y, c.Z - a.Z);
        Point3 ap = new Point3(point.X - a.X, point.Y - a.Y, point.Z - a.Z);
        double d1 = Point3.Dot(in ab, in ap), d2 = Point3.Dot(in ac, in ap);
        if (d1 <= 0 && d2 <= 0) return a;
        Point3 bp = new Point3(point.X - b.X, point.Y - b.Y, point.Z - b.Z);
        double d3 = Point3.Dot(in ab, in bp), d4 = Point3.Dot(in ac, in bp);
        if (d3 >= 0 && d4 <= d3) return b;
        double vc = d1 * d4 - d3 * d2;
        if (vc <= 0 && d1 >= 0 && d3 <= 0) return LerpPoints(in a, in b, d1 / (d1 - d3));
        Point3 cp = new Point3(point.X - c.X, point.Y - c.Y, point.Z - c.Z);
        double d5 = Point3.Dot(in ab, in cp), d6 = Point3.Dot(in ac, in cp);
        if (d6 >= 0 && d5 <= d6) return c;
        double vb = d5 * d2 - d1 * d6;
        if (vb <= 0 && d2 >= 0 && d6 <= 0) return LerpPoints(in a, in c, d2 / (d2 - d6));
        double va = d3 * d6 - d5 * d4;
        if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return LerpPoints(in b, in c, (d4 - d3) / (d4 - d3 + d5 - d6));
        double denom = 1 / (va + vb + vc);
        double v = vb * denom, w = vc * denom;
        return new Point3(a.X + ab.X * v + ac.X * w, a.Y + ab.Y * v + ac.Y * w, a.Z + ab.Z * v + ac.Z * w);
    }

    /// <summary>
    /// 点是否在射线上 (within tolerance of it).
    /// </summary>
    public static bool IsPointOnRayCoords(double px, double py, double pz, in Pose ray, double tolerance = 1e-10)
    {
        return SquaredDistanceToRay(px, py, pz, in ray) <= tolerance * tolerance;
    }

    /// <summary>
    /// 点是否在三角形内: the point is its own closest point on the triangle.
    /// </summary>
    public static bool IsPointInTriangle(in Point3 point, in Triangle2 triangle)
    {
        return Point3.AreEqual(TriangleClosestPoint(in triangle, in point), point);
    }

    /// <summary>
    /// 三角形外心: the point in the triangle's plane equally far from the three vertices.
    /// </summary>
    public static Point3 CircumcenterOfCoords(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3)
    {
        double bx = x2 - x1, by = y2 - y1, bz = z2 - z1;
        double cx = x3 - x1, cy = y3 - y1, cz = z3 - z1;
        double nx = by * cz - bz * cy, ny = bz * cx - bx * cz, nz = bx * cy - by * cx;
        double b2 = bx * bx + by * by + bz * bz, c2 = cx * cx + cy * cy + cz * cz;
        double d = 2 * (nx * nx + ny * ny + nz * nz);
        // (|b|² (c × n) + |c|² (n × b)) / (2 |n|²), measured from the first vertex.
        double ux = b2 * (cy * nz - cz * ny) + c2 * (ny * bz - nz * by);
        double uy = b2 * (cz * nx - cx * nz) + c2 * (nz * bx - nx * bz);
        double uz = b2 * (cx * ny - cy * nx) + c2 * (nx * by - ny * bx);
        return new Point3(x1 + ux / d, y1 + uy / d, z1 + uz / d);
    }

    /// <summary>
    /// 四边形中心: the mean of the four corners.
    /// </summary>
    public static Point3 QuadCenterOfPoints(in Point3 a, in Point3 b, in Point3 c, in Point3 d)
    {
        return new Point3((a.X + b.X + c.X + d.X) / 4, (a.Y + b.Y + c.Y + d.Y) / 4, (a.Z + b.Z + c.Z + d.Z) / 4);
    }

    /// <summary>
    /// 长方体扩展到包含球.
    /// </summary>
    public static void ExtendBoxWithSphere(in Sphere sphere, ref Box3 box)
    {
        box.Include(sphere.Center.X - sphere.Radius, sphere.Center.Y - sphere.Radius, sphere.Center.Z - sphere.Radius);
        box.Include(sphere.Center.X + sphere.Radius, sphere.Center.Y + sphere.Radius, sphere.Center.Z + sphere.Radius);
    }

    /// <summary>
    /// 球面上离指定点最近的点: the point is moved along the line from the centre onto the
    /// surface, as TrySegmentSphereIntersection does; the centre itself stays where it is.
    /// </summary>
    public static Point3 ClampPointToSphereCoords(in Sphere sphere, double px, double py, double pz)
    {
        Point3 result = new Point3(px, py, pz);
        double distance = Point3.Distance(in sphere.Center, in result);
        if (distance == 0d) return result;
        double scale = sphere.Radius / distance;
        return new Point3(sphere.Center.X + scale * (px - sphere.Center.X), sphere.Center.Y + scale * (py - sphere.Center.Y), sphere.Center.Z + scale * (pz - sphere.Center.Z));
    }
}
