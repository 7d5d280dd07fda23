/*
 * Mirrors and scales points and the shapes built from them relative to a point that BoxMath.bp
 * returns for a box, and rotates them through the RotatePoint and RotatePointAxis overloads. Every
 * shape method splits its input into corner or vertex points, runs each through one point method
 * and rebuilds the same shape type, so ReflectPointThroughCenter and ScalePointAround set all
 * box-relative results. Poses travel through BoxMath.f into a Box32 and back through BoxMath.e.
 * Sphere methods move only the center and keep the radius. List methods either return a new
 * PointList2 or append to one the caller passes in.
 */
using System.Collections.Generic;
namespace Msf.Geometry;

public static partial class SpatialTransforms {
    /// <summary>
    /// Gets a point n from BoxMath.bp, passing the box corners first and the input point last, and
    /// mirrors the input through it: each component is x + 2(n - x), which equals 2n - x. For
    /// example, input (0, 0, 0) with n = (1, 2, 3) gives (2, 4, 6). An input equal to n is returned
    /// unchanged.
    /// </summary>
    public static Point3 ReflectPointThroughCenter(double x, double y, double z, double x1, double y1, double z1, double x2, double y2, double z2) {
        var nearest = BoxMath.bp(x1, y1, z1, x2, y2, z2, x, y, z);
        return new Point3(x + 2 * (nearest.fhr - x), y + 2 * (nearest.fhs - y), z + 2 * (nearest.fht - z));
    }

    /// <summary>
    /// The bounds arrive as a Box32: fim supplies the first corner triple and b the second, in the
    /// order ReflectPointThroughCenter expects.
    /// </summary>
    public static Point3 ReflectPointOverBox(double x, double y, double z, in Box32 bounds) {
        return ReflectPointThroughCenter(x, y, z, bounds.fim.fhr, bounds.fim.fhs, bounds.fim.fht, bounds.b.fhr, bounds.b.fhs, bounds.b.fht);
    }

    /// <summary>
    /// Point3 form of the same call; fhr, fhs and fht are passed in the x, y and z positions.
    /// </summary>
    public static Point3 ReflectPointInBox(in Point3 point, in Box32 bounds) {
        return ReflectPointThroughCenter(point.fhr, point.fhs, point.fht, bounds.fim.fhr, bounds.fim.fhs, bounds.fim.fht, bounds.b.fhr, bounds.b.fhs, bounds.b.fht);
    }

    /// <summary>
    /// Reflects box.fim and box.b independently and hands the results to the Box32 constructor in
    /// that order.
    /// </summary>
    public static Box32 ReflectBox(in Box32 box, in Box32 bounds) {
        var first = ReflectPointInBox(box.fim, bounds);
        var second = ReflectPointInBox(box.b, bounds);
        return new Box32(first, second);
    }

    /// <summary>
    /// The pose goes through BoxMath.f into a Box32, is reflected corner by corner, and is rebuilt
    /// with BoxMath.e; every pose method in this class that transforms through a box uses this same
    /// round trip.
    /// </summary>
    public static Pose ReflectPose(in Pose pose, in Box32 bounds) {
        var box = BoxMath.f(pose);
        var reflected = ReflectBox(box, bounds);
        return BoxMath.e(reflected);
    }

    /// <summary>
    /// Each vertex is reflected on its own against the same bounds, and the results keep their
    /// original positions in the new triangle.
    /// </summary>
    public static Triangle2 ReflectTriangle(in Triangle2 triangle, in Box32 bounds) {
        var first = ReflectPointInBox(triangle.fiw, bounds);
        var second = ReflectPointInBox(triangle.b, bounds);
        var third = ReflectPointInBox(triangle.c, bounds);
        return new Triangle2(first, second, third);
    }

    /// <summary>
    /// Same per-vertex scheme for all four corners, rebuilt in the original order fiq, fir, c, d.
    /// </summary>
    public static Quad3 ReflectQuad(in Quad3 quad, in Box32 bounds) {
        var first = ReflectPointInBox(quad.fiq, bounds);
        var second = ReflectPointInBox(quad.fir, bounds);
        var third = ReflectPointInBox(quad.c, bounds);
        var fourth = ReflectPointInBox(quad.d, bounds);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// Only the center fiu is reflected; the radius fiv is copied as is.
    /// </summary>
    public static Sphere ReflectSphere(in Sphere sphere, in Box32 bounds) {
        var center = ReflectPointInBox(sphere.fiu, bounds);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// Results are added in enumeration order; an empty sequence gives an empty list.
    /// </summary>
    public static PointList2 ReflectPoints(IEnumerable<Point3> points, in Box32 bounds) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(ReflectPointInBox(point, bounds));
        }

        return result;
    }

    /// <summary>
    /// Appends to target without clearing it, so entries already there stay ahead of the new ones.
    /// </summary>
    public static void ReflectPointsInto(IEnumerable<Point3> points, in Box32 bounds, PointList2 target) {
        foreach (var point in points) {
            target.Add(ReflectPointInBox(point, bounds));
        }
    }

    /// <summary>
    /// Wraps the coordinates in a Point3 and passes it to the Point3 overload of RotatePoint, so
    /// every plane rotation in this file ends up in that one overload.
    /// </summary>
    public static Point3 RotatePoint(double x, double y, double z, in Plane plane) {
        var point = new Point3(x, y, z);
        return RotatePoint(point, plane);
    }

    /// <summary>
    /// Rotates the two corners separately with the same plane and builds a new box from them.
    /// </summary>
    public static Box32 RotateBox(in Box32 box, in Plane plane) {
        var first = RotatePoint(box.fim, plane);
        var second = RotatePoint(box.b, plane);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose rotation uses the BoxMath.f / BoxMath.e round trip, rotating the intermediate box.
    /// </summary>
    public static Pose RotatePose(in Pose pose, in Plane plane) {
        var box = BoxMath.f(pose);
        var rotated = RotateBox(box, plane);
        return BoxMath.e(rotated);
    }

    public static Triangle2 RotateTriangle(in Triangle2 triangle, in Plane plane) {
        var first = RotatePoint(triangle.fiw, plane);
        var second = RotatePoint(triangle.b, plane);
        var third = RotatePoint(triangle.c, plane);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuad(in Quad3 quad, in Plane plane) {
        var first = RotatePoint(quad.fiq, plane);
        var second = RotatePoint(quad.fir, plane);
        var third = RotatePoint(quad.c, plane);
        var fourth = RotatePoint(quad.d, plane);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// Only the center moves; the radius fiv is carried over unchanged.
    /// </summary>
    public static Sphere RotateSphere(in Sphere sphere, in Plane plane) {
        var center = RotatePoint(sphere.fiu, plane);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list, one rotated point per input point, in input order.
    /// </summary>
    public static PointList2 RotatePoints(IEnumerable<Point3> points, in Plane plane) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotatePoint(point, plane));
        }

        return result;
    }

    /// <summary>
    /// Appends rotated points to target, leaving its existing contents in place.
    /// </summary>
    public static void RotatePointsInto(IEnumerable<Point3> points, in Plane plane, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotatePoint(point, plane));
        }
    }

    /// <summary>
    /// Same construction as ReflectPointThroughCenter but with the step 2 * factor instead of 2, so
    /// factor moves the input along the line toward the point from BoxMath.bp: 0 leaves it in
    /// place, 0.5 lands on that point, 1 gives the full reflection, and values above 1 go past it.
    /// Example: x = 0, returned x = 4, factor 0.25 gives a step of 0.5 and a result of 2.
    /// </summary>
    public static Point3 ScalePointAround(double x, double y, double z, double x1, double y1, double z1, double x2, double y2, double z2, double factor) {
        var nearest = BoxMath.bp(x1, y1, z1, x2, y2, z2, x, y, z);
        var scale = 2 * factor;
        return new Point3(x + scale * (nearest.fhr - x), y + scale * (nearest.fhs - y), z + scale * (nearest.fht - z));
    }

    /// <summary>
    /// Box32 form: fim and b supply the two corner triples, factor is passed through unchanged.
    /// </summary>
    public static Point3 ScalePointAroundBox(double x, double y, double z, in Box32 bounds, double factor) {
        return ScalePointAround(x, y, z, bounds.fim.fhr, bounds.fim.fhs, bounds.fim.fht, bounds.b.fhr, bounds.b.fhs, bounds.b.fht, factor);
    }

    public static Point3 ScalePointInBox(in Point3 point, in Box32 bounds, double factor) {
        return ScalePointAround(point.fhr, point.fhs, point.fht, bounds.fim.fhr, bounds.fim.fhs, bounds.fim.fht, bounds.b.fhr, bounds.b.fhs, bounds.b.fht, factor);
    }

    /// <summary>
    /// Both corners use the same bounds and factor, and are rebuilt into a new box in fim, b order.
    /// </summary>
    public static Box32 ScaleBoxInBox(in Box32 box, in Box32 bounds, double factor) {
        var first = ScalePointInBox(box.fim, bounds, factor);
        var second = ScalePointInBox(box.b, bounds, factor);
        return new Box32(first, second);
    }

    public static Pose ScalePoseInBox(in Pose pose, in Box32 bounds, double factor) {
        var box = BoxMath.f(pose);
        var scaled = ScaleBoxInBox(box, bounds, factor);
        return BoxMath.e(scaled);
    }

    /// <summary>
    /// Each vertex is scaled toward or away from the bounds point on its own.
    /// </summary>
    public static Triangle2 ScaleTriangleInBox(in Triangle2 triangle, in Box32 bounds, double factor) {
        var first = ScalePointInBox(triangle.fiw, bounds, factor);
        var second = ScalePointInBox(triangle.b, bounds, factor);
        var third = ScalePointInBox(triangle.c, bounds, factor);
        return new Triangle2(first, second, third);
    }

    public static Quad3 ScaleQuadInBox(in Quad3 quad, in Box32 bounds, double factor) {
        var first = ScalePointInBox(quad.fiq, bounds, factor);
        var second = ScalePointInBox(quad.fir, bounds, factor);
        var third = ScalePointInBox(quad.c, bounds, factor);
        var fourth = ScalePointInBox(quad.d, bounds, factor);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// The radius fiv is not multiplied by factor here, unlike ScaleSphere, which keeps the center
    /// and scales the radius.
    /// </summary>
    public static Sphere ScaleSphereInBox(in Sphere sphere, in Box32 bounds, double factor) {
        var center = ScalePointInBox(sphere.fiu, bounds, factor);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list in input order; an empty sequence gives an empty list.
    /// </summary>
    public static PointList2 ScalePointsInBox(IEnumerable<Point3> points, in Box32 bounds, double factor) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(ScalePointInBox(point, bounds, factor));
        }

        return result;
    }

    /// <summary>
    /// Appends to target without clearing it.
    /// </summary>
    public static void ScalePointsIntoBox(IEnumerable<Point3> points, in Box32 bounds, double factor, PointList2 target) {
        foreach (var point in points) {
            target.Add(ScalePointInBox(point, bounds, factor));
        }
    }

    /// <summary>
    /// Passes both the plane and angle to RotatePointAxis for each corner.
    /// </summary>
    public static Box32 RotateBoxAxis(in Box32 box, in Plane plane, double angle) {
        var first = RotatePointAxis(box.fim, plane, angle);
        var second = RotatePointAxis(box.b, plane, angle);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose version goes through BoxMath.f, rotates the box about the axis, and returns through
    /// BoxMath.e.
    /// </summary>
    public static Pose RotatePoseAxis(in Pose pose, in Plane plane, double angle) {
        var box = BoxMath.f(pose);
        var rotated = RotateBoxAxis(box, plane, angle);
        return BoxMath.e(rotated);
    }

    public static Triangle2 RotateTriangleAxis(in Triangle2 triangle, in Plane plane, double angle) {
        var first = RotatePointAxis(triangle.fiw, plane, angle);
        var second = RotatePointAxis(triangle.b, plane, angle);
        var third = RotatePointAxis(triangle.c, plane, angle);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuadAxis(in Quad3 quad, in Plane plane, double angle) {
        var first = RotatePointAxis(quad.fiq, plane, angle);
        var second = RotatePointAxis(quad.fir, plane, angle);
        var third = RotatePointAxis(quad.c, plane, angle);
        var fourth = RotatePointAxis(quad.d, plane, angle);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// Only the center is rotated; the radius fiv is kept.
    /// </summary>
    public static Sphere RotateSphereAxis(in Sphere sphere, in Plane plane, double angle) {
        var center = RotatePointAxis(sphere.fiu, plane, angle);
        return new Sphere(center, sphere.fiv);
    }

    public static PointList2 RotatePointsAxis(IEnumerable<Point3> points, in Plane plane, double angle) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotatePointAxis(point, plane, angle));
        }

        return result;
    }

    /// <summary>
    /// Appends to target; nothing already in it is removed.
    /// </summary>
    public static void RotatePointsIntoAxis(IEnumerable<Point3> points, in Plane plane, double angle, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotatePointAxis(point, plane, angle));
        }
    }
}
