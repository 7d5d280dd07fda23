/*
 * Rotates points and shapes by three chained planar rotations, given as whole-degree angles or as
 * Direction2D values, optionally about a pivot, and scales them uniformly or per axis about the
 * origin. The point methods do all the arithmetic; the box, pose, triangle, quad, sphere and list
 * methods only split a shape into points, call a point method and reassemble. Pivot variants shift
 * the point so the pivot sits at the origin, rotate, and shift back. Poses go through BoxMath.f
 * and BoxMath.e for rotation but are scaled directly on their fields. Spheres keep their radius
 * under rotation, while ScaleSphere keeps the center and scales the radius.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

public static partial class SpatialTransforms {
    /// <summary>
    /// Brings each angle into 0 to 359, then applies three rotations in sequence: angle2 turns the
    /// (y, z) pair, angle1 turns the original x against the rotated z, and angle3 turns the
    /// resulting x against the rotated y. Values from af.c fill the sine position and values from
    /// af.b the cosine position of each rotation. Reordering these steps generally changes the
    /// result.
    /// </summary>
    public static Point3 RotatePointByEulerDegrees(double x, double y, double z, int angle1, int angle2, int angle3) {
        // Each loop takes off or adds 360 once per pass, so 725 becomes 5 after two passes and -90
        // becomes 270 after one; the number of passes grows with the size of the angle.
        while (angle1 >= 360) {
            angle1 -= 360;
        }

        while (angle2 >= 360) {
            angle2 -= 360;
        }

        while (angle3 >= 360) {
            angle3 -= 360;
        }

        while (angle1 < 0) {
            angle1 += 360;
        }

        while (angle2 < 0) {
            angle2 += 360;
        }

        while (angle3 < 0) {
            angle3 += 360;
        }

        // Because of the loops above, af.c and af.b only ever receive integers from 0 to 359.
        var sin1 = af.c(angle1);
        var sin2 = af.c(angle2);
        var sin3 = af.c(angle3);

        var cos1 = af.b(angle1);
        var cos2 = af.b(angle2);
        var cos3 = af.b(angle3);

        // First rotation, in the plane of y and z by angle2; x is untouched at this stage.
        var rotatedY = y * cos2 - z * sin2;
        var rotatedZ = y * sin2 + z * cos2;

        // Second rotation pairs the original x with the already rotated z; its z partner, x * sin1
        // + rotatedZ * cos1, is computed in the return below and becomes the final z directly.
        var rotatedX = x * cos1 - rotatedZ * sin1;
        // Third rotation pairs rotatedX with rotatedY by angle3 to give the final x and y; the
        // final z comes from the second rotation alone and does not depend on angle3.
        return new Point3(rotatedX * cos3 - rotatedY * sin3, rotatedX * sin3 + rotatedY * cos3, x * sin1 + rotatedZ * cos1);
    }

    /// <summary>
    /// Point3 form: fhr, fhs and fht go in as x, y and z; the angles are normalized inside the
    /// call.
    /// </summary>
    public static Point3 RotatePointDegrees(in Point3 point, int angle1, int angle2, int angle3) {
        return RotatePointByEulerDegrees(point.fhr, point.fhs, point.fht, angle1, angle2, angle3);
    }

    /// <summary>
    /// Rotates the two corners about the origin with the same angles and rebuilds the box in fim, b
    /// order.
    /// </summary>
    public static Box32 RotateBoxDegrees(in Box32 box, int angle1, int angle2, int angle3) {
        var first = RotatePointDegrees(box.fim, angle1, angle2, angle3);
        var second = RotatePointDegrees(box.b, angle1, angle2, angle3);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose version uses the BoxMath.f / BoxMath.e round trip around RotateBoxDegrees.
    /// </summary>
    public static Pose RotatePoseDegrees(in Pose pose, int angle1, int angle2, int angle3) {
        var box = BoxMath.f(pose);
        var rotated = RotateBoxDegrees(box, angle1, angle2, angle3);
        return BoxMath.e(rotated);
    }

    /// <summary>
    /// Each vertex is rotated independently; the angle normalization runs again for every vertex.
    /// </summary>
    public static Triangle2 RotateTriangleDegrees(in Triangle2 triangle, int angle1, int angle2, int angle3) {
        var first = RotatePointDegrees(triangle.fiw, angle1, angle2, angle3);
        var second = RotatePointDegrees(triangle.b, angle1, angle2, angle3);
        var third = RotatePointDegrees(triangle.c, angle1, angle2, angle3);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuadDegrees(in Quad3 quad, int angle1, int angle2, int angle3) {
        var first = RotatePointDegrees(quad.fiq, angle1, angle2, angle3);
        var second = RotatePointDegrees(quad.fir, angle1, angle2, angle3);
        var third = RotatePointDegrees(quad.c, angle1, angle2, angle3);
        var fourth = RotatePointDegrees(quad.d, angle1, angle2, angle3);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// The center fiu is rotated about the origin and the radius fiv is kept.
    /// </summary>
    public static Sphere RotateSphereDegrees(in Sphere sphere, int angle1, int angle2, int angle3) {
        var center = RotatePointDegrees(sphere.fiu, angle1, angle2, angle3);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list in input order; an empty sequence gives an empty list.
    /// </summary>
    public static PointList2 RotatePointsDegrees(IEnumerable<Point3> points, int angle1, int angle2, int angle3) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotatePointDegrees(point, angle1, angle2, angle3));
        }

        return result;
    }

    /// <summary>
    /// Appends rotated points to target without clearing it.
    /// </summary>
    public static void RotatePointsIntoDegrees(IEnumerable<Point3> points, int angle1, int angle2, int angle3, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotatePointDegrees(point, angle1, angle2, angle3));
        }
    }

    /// <summary>
    /// Subtracts the pivot, rotates the offset about the origin, then adds the pivot back, so a
    /// point equal to the pivot maps to itself. Example: point (3, 0, 0) about pivot (1, 0, 0)
    /// rotates the offset (2, 0, 0) and then adds 1 back to x.
    /// </summary>
    public static Point3 RotatePointAroundPivotDegrees(double x, double y, double z, int angle1, int angle2, int angle3, double pivotX, double pivotY, double pivotZ) {
        var rotated = RotatePointByEulerDegrees(x - pivotX, y - pivotY, z - pivotZ, angle1, angle2, angle3);
        return new Point3(rotated.fhr + pivotX, rotated.fhs + pivotY, rotated.fht + pivotZ);
    }

    /// <summary>
    /// Point3 form, unpacking both the point and the pivot into components.
    /// </summary>
    public static Point3 RotateAroundPivotDegrees(in Point3 point, int angle1, int angle2, int angle3, in Point3 pivot) {
        return RotatePointAroundPivotDegrees(point.fhr, point.fhs, point.fht, angle1, angle2, angle3, pivot.fhr, pivot.fhs, pivot.fht);
    }

    /// <summary>
    /// Both corners are rotated about the same pivot.
    /// </summary>
    public static Box32 RotateBoxAroundPivotDegrees(in Box32 box, int angle1, int angle2, int angle3, in Point3 pivot) {
        var first = RotateAroundPivotDegrees(box.fim, angle1, angle2, angle3, pivot);
        var second = RotateAroundPivotDegrees(box.b, angle1, angle2, angle3, pivot);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose version: BoxMath.f, pivot rotation of the box, then BoxMath.e.
    /// </summary>
    public static Pose RotatePoseAroundPivotDegrees(in Pose pose, int angle1, int angle2, int angle3, in Point3 pivot) {
        var box = BoxMath.f(pose);
        var rotated = RotateBoxAroundPivotDegrees(box, angle1, angle2, angle3, pivot);
        return BoxMath.e(rotated);
    }

    public static Triangle2 RotateTriangleAroundPivotDegrees(in Triangle2 triangle, int angle1, int angle2, int angle3, in Point3 pivot) {
        var first = RotateAroundPivotDegrees(triangle.fiw, angle1, angle2, angle3, pivot);
        var second = RotateAroundPivotDegrees(triangle.b, angle1, angle2, angle3, pivot);
        var third = RotateAroundPivotDegrees(triangle.c, angle1, angle2, angle3, pivot);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuadAroundPivotDegrees(in Quad3 quad, int angle1, int angle2, int angle3, in Point3 pivot) {
        var first = RotateAroundPivotDegrees(quad.fiq, angle1, angle2, angle3, pivot);
        var second = RotateAroundPivotDegrees(quad.fir, angle1, angle2, angle3, pivot);
        var third = RotateAroundPivotDegrees(quad.c, angle1, angle2, angle3, pivot);
        var fourth = RotateAroundPivotDegrees(quad.d, angle1, angle2, angle3, pivot);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// The center is rotated about the pivot; the radius fiv is copied unchanged.
    /// </summary>
    public static Sphere RotateSphereAroundPivotDegrees(in Sphere sphere, int angle1, int angle2, int angle3, in Point3 pivot) {
        var center = RotateAroundPivotDegrees(sphere.fiu, angle1, angle2, angle3, pivot);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list of pivot-rotated points in input order.
    /// </summary>
    public static PointList2 RotatePointsAroundPivotDegrees(IEnumerable<Point3> points, int angle1, int angle2, int angle3, in Point3 pivot) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotateAroundPivotDegrees(point, angle1, angle2, angle3, pivot));
        }

        return result;
    }

    /// <summary>
    /// Appends pivot-rotated points to target, keeping what it already holds.
    /// </summary>
    public static void RotatePointsIntoAroundPivotDegrees(IEnumerable<Point3> points, int angle1, int angle2, int angle3, in Point3 pivot, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotateAroundPivotDegrees(point, angle1, angle2, angle3, pivot));
        }
    }

    /// <summary>
    /// Same three-step formula as RotatePointByEulerDegrees, but the sine and cosine positions are
    /// filled from o_ and n_ of each Direction2D instead of from angles, so no normalization
    /// happens and the values are used exactly as given. If a pair does not satisfy sine squared
    /// plus cosine squared equal to 1, the result is not a pure rotation and distances change.
    /// </summary>
    public static Point3 RotatePointBySinCos(double x, double y, double z, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var sin1 = rotation1.o_;
        var sin2 = rotation2.o_;
        var sin3 = rotation3.o_;

        var cos1 = rotation1.n_;
        var cos2 = rotation2.n_;
        var cos3 = rotation3.n_;

        var rotatedY = y * cos2 - z * sin2;
        var rotatedZ = y * sin2 + z * cos2;

        var rotatedX = x * cos1 - rotatedZ * sin1;
        return new Point3(rotatedX * cos3 - rotatedY * sin3, rotatedX * sin3 + rotatedY * cos3, x * sin1 + rotatedZ * cos1);
    }

    /// <summary>
    /// Point3 form of RotatePointBySinCos.
    /// </summary>
    public static Point3 RotatePointWithSinCos(in Point3 point, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        return RotatePointBySinCos(point.fhr, point.fhs, point.fht, rotation1, rotation2, rotation3);
    }

    /// <summary>
    /// Rotates both corners with the same three Direction2D values and rebuilds the box.
    /// </summary>
    public static Box32 RotateBoxBySinCos(in Box32 box, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var first = RotatePointWithSinCos(box.fim, rotation1, rotation2, rotation3);
        var second = RotatePointWithSinCos(box.b, rotation1, rotation2, rotation3);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose counterpart of RotateBoxBySinCos: converts with BoxMath.f, rotates both corners with
    /// the Direction2D values, then converts back with BoxMath.e.
    /// </summary>
    public static Pose Geometry(in Pose pose, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var box = BoxMath.f(pose);
        var rotated = RotateBoxBySinCos(box, rotation1, rotation2, rotation3);
        return BoxMath.e(rotated);
    }

    /// <summary>
    /// Each vertex goes through RotatePointWithSinCos with the same three values.
    /// </summary>
    public static Triangle2 RotateTriangleBySinCos(in Triangle2 triangle, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var first = RotatePointWithSinCos(triangle.fiw, rotation1, rotation2, rotation3);
        var second = RotatePointWithSinCos(triangle.b, rotation1, rotation2, rotation3);
        var third = RotatePointWithSinCos(triangle.c, rotation1, rotation2, rotation3);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuadBySinCos(in Quad3 quad, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var first = RotatePointWithSinCos(quad.fiq, rotation1, rotation2, rotation3);
        var second = RotatePointWithSinCos(quad.fir, rotation1, rotation2, rotation3);
        var third = RotatePointWithSinCos(quad.c, rotation1, rotation2, rotation3);
        var fourth = RotatePointWithSinCos(quad.d, rotation1, rotation2, rotation3);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// Only the center is rotated; the radius fiv is kept.
    /// </summary>
    public static Sphere RotateSphereBySinCos(in Sphere sphere, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var center = RotatePointWithSinCos(sphere.fiu, rotation1, rotation2, rotation3);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list in input order.
    /// </summary>
    public static PointList2 RotatePointsBySinCos(IEnumerable<Point3> points, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotatePointWithSinCos(point, rotation1, rotation2, rotation3));
        }

        return result;
    }

    /// <summary>
    /// Appends to target without clearing it.
    /// </summary>
    public static void RotatePointsIntoBySinCos(IEnumerable<Point3> points, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotatePointWithSinCos(point, rotation1, rotation2, rotation3));
        }
    }

    /// <summary>
    /// Same pivot shift as RotatePointAroundPivotDegrees, with the Direction2D form of the rotation
    /// in the middle.
    /// </summary>
    public static Point3 RotatePointAroundPivotBySinCos(double x, double y, double z, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, double pivotX, double pivotY, double pivotZ) {
        var rotated = RotatePointBySinCos(x - pivotX, y - pivotY, z - pivotZ, rotation1, rotation2, rotation3);
        return new Point3(rotated.fhr + pivotX, rotated.fhs + pivotY, rotated.fht + pivotZ);
    }

    public static Point3 RotatePointAroundPivotWithSinCos(in Point3 point, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        return RotatePointAroundPivotBySinCos(point.fhr, point.fhs, point.fht, rotation1, rotation2, rotation3, pivot.fhr, pivot.fhs, pivot.fht);
    }

    /// <summary>
    /// Both corners are rotated about the same pivot with the same Direction2D values.
    /// </summary>
    public static Box32 RotateBoxAroundPivotBySinCos(in Box32 box, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var first = RotatePointAroundPivotWithSinCos(box.fim, rotation1, rotation2, rotation3, pivot);
        var second = RotatePointAroundPivotWithSinCos(box.b, rotation1, rotation2, rotation3, pivot);
        return new Box32(first, second);
    }

    /// <summary>
    /// Pose version wraps RotateBoxAroundPivotBySinCos in the BoxMath.f / BoxMath.e round trip.
    /// </summary>
    public static Pose RotatePoseAroundPivotBySinCos(in Pose pose, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var box = BoxMath.f(pose);
        var rotated = RotateBoxAroundPivotBySinCos(box, rotation1, rotation2, rotation3, pivot);
        return BoxMath.e(rotated);
    }

    public static Triangle2 RotateTriangleAroundPivotBySinCos(in Triangle2 triangle, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var first = RotatePointAroundPivotWithSinCos(triangle.fiw, rotation1, rotation2, rotation3, pivot);
        var second = RotatePointAroundPivotWithSinCos(triangle.b, rotation1, rotation2, rotation3, pivot);
        var third = RotatePointAroundPivotWithSinCos(triangle.c, rotation1, rotation2, rotation3, pivot);
        return new Triangle2(first, second, third);
    }

    public static Quad3 RotateQuadAroundPivotBySinCos(in Quad3 quad, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var first = RotatePointAroundPivotWithSinCos(quad.fiq, rotation1, rotation2, rotation3, pivot);
        var second = RotatePointAroundPivotWithSinCos(quad.fir, rotation1, rotation2, rotation3, pivot);
        var third = RotatePointAroundPivotWithSinCos(quad.c, rotation1, rotation2, rotation3, pivot);
        var fourth = RotatePointAroundPivotWithSinCos(quad.d, rotation1, rotation2, rotation3, pivot);
        return new Quad3(first, second, third, fourth);
    }

    /// <summary>
    /// Center rotated about the pivot; radius unchanged.
    /// </summary>
    public static Sphere RotateSphereAroundPivotBySinCos(in Sphere sphere, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var center = RotatePointAroundPivotWithSinCos(sphere.fiu, rotation1, rotation2, rotation3, pivot);
        return new Sphere(center, sphere.fiv);
    }

    /// <summary>
    /// New list of pivot-rotated points in input order.
    /// </summary>
    public static PointList2 RotatePointsAroundPivotBySinCos(IEnumerable<Point3> points, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(RotatePointAroundPivotWithSinCos(point, rotation1, rotation2, rotation3, pivot));
        }

        return result;
    }

    /// <summary>
    /// Appends to target without clearing it.
    /// </summary>
    public static void RotatePointsIntoAroundPivotBySinCos(IEnumerable<Point3> points, Direction2D rotation1, Direction2D rotation2, Direction2D rotation3, in Point3 pivot, PointList2 target) {
        foreach (var point in points) {
            target.Add(RotatePointAroundPivotWithSinCos(point, rotation1, rotation2, rotation3, pivot));
        }
    }

    /// <summary>
    /// Multiplies every component by the same factor, so scaling is about the origin, not about the
    /// shape; factor 2 sends (1, -2, 3) to (2, -4, 6), and a negative factor also mirrors through
    /// the origin.
    /// </summary>
    public static Point3 ScaleVector(double x, double y, double z, double factor) {
        return new Point3(x * factor, y * factor, z * factor);
    }

    /// <summary>
    /// Point3 form of ScaleVector.
    /// </summary>
    public static Point3 ScalePoint(in Point3 point, double factor) {
        return ScaleVector(point.fhr, point.fhs, point.fht, factor);
    }

    /// <summary>
    /// Scales both corners about the origin and sets them through an object initializer instead of
    /// the two-point constructor.
    /// </summary>
    public static Box32 ScaleBox(in Box32 box, double factor) {
        return new Box32 { fim = ScalePoint(box.fim, factor), b = ScalePoint(box.b, factor) };
    }

    /// <summary>
    /// Only the position fis is scaled; b is copied as is, unlike MultiplyPose, which multiplies
    /// both fields.
    /// </summary>
    public static Pose ScalePose(in Pose pose, double factor) {
        return new Pose { fis = ScalePoint(pose.fis, factor), b = pose.b };
    }

    /// <summary>
    /// The Box3 is handled as a line: its Min and Max ends are each scaled about the origin.
    /// </summary>
    public static Box3 ScaleLine(in Box3 line, double factor) {
        return new Box3 { Min = ScalePoint(line.Min, factor), Max = ScalePoint(line.Max, factor) };
    }

    /// <summary>
    /// All three vertices are scaled about the origin and assigned through an object initializer.
    /// </summary>
    public static Triangle2 ScaleTriangle(in Triangle2 triangle, double factor) {
        return new Triangle2 { fiw = ScalePoint(triangle.fiw, factor), b = ScalePoint(triangle.b, factor), c = ScalePoint(triangle.c, factor) };
    }

    public static Quad3 ScaleQuad(in Quad3 quad, double factor) {
        return new Quad3 { fiq = ScalePoint(quad.fiq, factor), fir = ScalePoint(quad.fir, factor), c = ScalePoint(quad.c, factor), d = ScalePoint(quad.d, factor) };
    }

    /// <summary>
    /// Scales only the radius and leaves the center fiu where it is; Math.Abs keeps the radius
    /// non-negative for negative factors, so radius 2 with factor -3 becomes 6.
    /// </summary>
    public static Sphere ScaleSphere(in Sphere sphere, double factor) {
        return new Sphere(sphere.fiu, Math.Abs(sphere.fiv * factor));
    }

    /// <summary>
    /// Calls ScaleVector with the components directly rather than through ScalePoint; the result is
    /// the same.
    /// </summary>
    public static PointList2 ScalePoints(IEnumerable<Point3> points, double factor) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(ScaleVector(point.fhr, point.fhs, point.fht, factor));
        }

        return result;
    }

    /// <summary>
    /// Appends scaled points to target without clearing it.
    /// </summary>
    public static void ScalePointsInto(IEnumerable<Point3> points, double factor, PointList2 target) {
        foreach (var point in points) {
            target.Add(ScaleVector(point.fhr, point.fhs, point.fht, factor));
        }
    }

    /// <summary>
    /// Per-axis scale about the origin: each component gets its own factor, so (2, 3, 4) with
    /// factors (1, 0, -1) gives (2, 0, -4).
    /// </summary>
    public static Point3 MultiplyPoint(double x, double y, double z, double factorX, double factorY, double factorZ) {
        return new Point3(x * factorX, y * factorY, z * factorZ);
    }

    /// <summary>
    /// Point3 form of MultiplyPoint.
    /// </summary>
    public static Point3 MultiplyPointComponents(in Point3 point, double factorX, double factorY, double factorZ) {
        return MultiplyPoint(point.fhr, point.fhs, point.fht, factorX, factorY, factorZ);
    }

    /// <summary>
    /// Both corners get the same per-axis factors and are set through an object initializer.
    /// </summary>
    public static Box32 MultiplyBox(in Box32 box, double factorX, double factorY, double factorZ) {
        return new Box32 { fim = MultiplyPointComponents(box.fim, factorX, factorY, factorZ), b = MultiplyPointComponents(box.b, factorX, factorY, factorZ) };
    }

    /// <summary>
    /// Both fis and b are multiplied by the per-axis factors and the pose is rebuilt with the
    /// two-argument constructor.
    /// </summary>
    public static Pose MultiplyPose(in Pose pose, double factorX, double factorY, double factorZ) {
        var position = MultiplyPointComponents(pose.fis, factorX, factorY, factorZ);
        var direction = MultiplyPointComponents(pose.b, factorX, factorY, factorZ);
        return new Pose(position, direction);
    }

    /// <summary>
    /// Each end of the line is multiplied component by component.
    /// </summary>
    public static Box3 MultiplyLine(in Box3 line, double factorX, double factorY, double factorZ) {
        return new Box3 { Min = MultiplyPointComponents(line.Min, factorX, factorY, factorZ), Max = MultiplyPointComponents(line.Max, factorX, factorY, factorZ) };
    }

    public static Triangle2 MultiplyTriangle(in Triangle2 triangle, double factorX, double factorY, double factorZ) {
        return new Triangle2 { fiw = MultiplyPointComponents(triangle.fiw, factorX, factorY, factorZ), b = MultiplyPointComponents(triangle.b, factorX, factorY, factorZ), c = MultiplyPointComponents(triangle.c, factorX, factorY, factorZ) };
    }

    /// <summary>
    /// All four corners are multiplied with the same factors.
    /// </summary>
    public static Quad3 MultiplyQuad(in Quad3 quad, double factorX, double factorY, double factorZ) {
        return new Quad3 { fiq = MultiplyPointComponents(quad.fiq, factorX, factorY, factorZ), fir = MultiplyPointComponents(quad.fir, factorX, factorY, factorZ), c = MultiplyPointComponents(quad.c, factorX, factorY, factorZ), d = MultiplyPointComponents(quad.d, factorX, factorY, factorZ) };
    }

    /// <summary>
    /// New list in input order, built through MultiplyPoint directly.
    /// </summary>
    public static PointList2 MultiplyPoints(IEnumerable<Point3> points, double factorX, double factorY, double factorZ) {
        var result = new PointList2();
        foreach (var point in points) {
            result.Add(MultiplyPoint(point.fhr, point.fhs, point.fht, factorX, factorY, factorZ));
        }

        return result;
    }

    /// <summary>
    /// Appends to target without clearing it.
    /// </summary>
    public static void MultiplyPointsInto(IEnumerable<Point3> points, double factorX, double factorY, double factorZ, PointList2 target) {
        foreach (var point in points) {
            target.Add(MultiplyPoint(point.fhr, point.fhs, point.fht, factorX, factorY, factorZ));
        }
    }
}
