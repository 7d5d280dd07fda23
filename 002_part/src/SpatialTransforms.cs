/*
 * Moves points and shapes by a fixed offset, either given directly or computed as the difference
 * between a target position and a reference point taken from the shape. Each shape is handled by
 * adding the offset to each of its stored points, with poses moving only fis and spheres only
 * their center. The Move...Origin methods and CenterPointBuffer work out the offset first and then
 * reuse the Translate methods.
 */
using System.Collections.Generic;
namespace Msf.Geometry;

public static partial class SpatialTransforms {
    public static Point3 TranslatePoint(in Point3 point, double dx, double dy, double dz) {
        return new Point3(point.fhr + dx, point.fhs + dy, point.fht + dz);
    }

    /// <summary>
    /// Adds the offset to both corners through the six-value Box32 constructor.
    /// </summary>
    public static Box32 TranslateBox(in Box32 box, double dx, double dy, double dz) {
        return new Box32(box.fim.fhr + dx, box.fim.fhs + dy, box.fim.fht + dz, box.b.fhr + dx, box.b.fhs + dy, box.b.fht + dz);
    }

    /// <summary>
    /// Only the position fis moves; b is passed through unchanged.
    /// </summary>
    public static Pose TranslatePose(in Pose pose, double dx, double dy, double dz) {
        var position = TranslatePoint(pose.fis, dx, dy, dz);
        return new Pose(position, pose.b);
    }

    public static Box3 TranslateLine(in Box3 line, double dx, double dy, double dz) {
        var start = TranslatePoint(line.Min, dx, dy, dz);
        var end = TranslatePoint(line.Max, dx, dy, dz);
        return new Box3(start, end);
    }

    public static Triangle2 TranslateTriangle(in Triangle2 triangle, double dx, double dy, double dz) {
        var first = TranslatePoint(triangle.fiw, dx, dy, dz);
        var second = TranslatePoint(triangle.b, dx, dy, dz);
        var third = TranslatePoint(triangle.c, dx, dy, dz);
        return new Triangle2(first, second, third);
    }

    public static Quad3 TranslateQuad(in Quad3 quad, double dx, double dy, double dz) {
        var first = TranslatePoint(quad.fiq, dx, dy, dz);
        var second = TranslatePoint(quad.fir, dx, dy, dz);
        var third = TranslatePoint(quad.c, dx, dy, dz);
        var fourth = TranslatePoint(quad.d, dx, dy, dz);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// The center moves and the radius fiv is kept.
    /// </summary>
    public static Sphere TranslateSphere(in Sphere sphere, double dx, double dy, double dz) {
        var center = TranslatePoint(sphere.fiu, dx, dy, dz);
        return new Sphere(center, sphere.fiv);
    }

    public static PointList2 TranslatePoints(IEnumerable<Point3> points, double dx, double dy, double dz) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(TranslatePoint(point, dx, dy, dz));
        }

        return result;
    }

    /// <summary>
    /// Appends shifted points to target without clearing it.
    /// </summary>
    public static void TranslatePointsInto(IEnumerable<Point3> points, double dx, double dy, double dz, PointList2 target) {
        foreach (var point in points) {
            target.Add(TranslatePoint(point, dx, dy, dz));
        }
    }

    /// <summary>
    /// Reads box.g, then translates by (x, y, z) minus that point. Example: g = (1, 2, 3) with
    /// target (4, 4, 4) gives an offset of (3, 2, 1).
    /// </summary>
    public static Box32 MoveBoxOrigin(in Box32 box, double x, double y, double z) {
        var origin = box.g;
        return TranslateBox(box, x - origin.fhr, y - origin.fhs, z - origin.fht);
    }

    /// <summary>
    /// Same scheme, with line.bh_ as the reference point.
    /// </summary>
    public static Box3 MoveLineOrigin(in Box3 line, double x, double y, double z) {
        var origin = line.bh_;
        return TranslateLine(line, x - origin.fhr, y - origin.fhs, z - origin.fht);
    }

    /// <summary>
    /// Same scheme, with triangle.e as the reference point.
    /// </summary>
    public static Triangle2 MoveTriangleOrigin(in Triangle2 triangle, double x, double y, double z) {
        var origin = triangle.e;
        return TranslateTriangle(triangle, x - origin.fhr, y - origin.fhs, z - origin.fht);
    }

    /// <summary>
    /// Reference point comes from BoxMath.aq for the quad.
    /// </summary>
    public static Quad3 MoveQuadOrigin(in Quad3 quad, double x, double y, double z) {
        var origin = BoxMath.aq(quad);
        return TranslateQuad(quad, x - origin.fhr, y - origin.fhs, z - origin.fht);
    }

    /// <summary>
    /// Replaces the center outright and keeps the radius fiv; no offset is computed.
    /// </summary>
    public static Sphere SetSphereCenter(in Sphere sphere, double x, double y, double z) {
        return new Sphere(x, y, z, sphere.fiv);
    }

    /// <summary>
    /// Uses bh_ of the value BoxMath.ay returns for the whole list as the reference, then appends
    /// every point shifted by one shared offset to a new Polygon2, which TranslatePointsInto
    /// accepts as its PointList2 target. The list is read twice, once by BoxMath.ay and once while
    /// translating, so it must not change in between.
    /// </summary>
    public static Polygon2 CenterPointBuffer(IList<Point3> points, double x, double y, double z) {
        var bounds = BoxMath.ay(points);
        var origin = bounds.bh_;
        var polygon = new Polygon2();
        TranslatePointsInto(points, x - origin.fhr, y - origin.fhs, z - origin.fht, polygon);
        return polygon;
    }
}
