/*
 * Intersection and proximity tests for segments, rays, boxes, triangles, planes and spheres in 3D
 * space. For pairs of segments, it solves for the parameters s and t of the closest points from
 * dot products of the two direction vectors and the vector between their start points. Many shape
 * tests find a closest point with a BoxMath helper and then check it with PointInBox or
 * PointInSphere. Overloads that take Point3 or Box32 unpack the coordinates and forward them to
 * the versions that take doubles. The class holds no fields, so no state passes between calls.
 */
using System;
namespace Msf.Geometry;

public static partial class CollisionTests {
    /// <summary>
    /// Finds the closest points of two bounded segments, with s and t clamped to [0,1]. It uses
    /// a=|d1|², e=|d2|², b=d1·d2, c=d1·r and f=d2·r, where r is start1 minus start2. Example:
    /// (0,0,0)-(2,0,0) against (1,-1,0)-(1,1,0) gives a=4, b=0, e=4, c=-2, f=2 and denom=16, so
    /// s=8/16 and t=8/16. Both closest points are then (1,0,0), so the call returns true with that
    /// midpoint.
    /// </summary>
    public static bool SegmentSegmentIntersect(double startX1, double startY1, double startZ1, double endX1, double endY1, double endZ1, double startX2,
    double startY2, double startZ2, double endX2, double endY2, double endZ2, out Point3 midpoint, double maxDistance = 0) {
        double d1x = endX1 - startX1, d2x = endX2 - startX2;
        double d1y = endY1 - startY1, d2y = endY2 - startY2;
        double d1z = endZ1 - startZ1, d2z = endZ2 - startZ2;
        double rx = startX1 - startX2, ry = startY1 - startY2, rz = startZ1 - startZ2;
        double a = d1x * d1x + d1y * d1y + d1z * d1z, b = d1x * d2x + d1y * d2y + d1z * d2z;
        double e = d2x * d2x + d2y * d2y + d2z * d2z, c = d1x * rx + d1y * ry + d1z * rz;
        double f = d2x * rx + d2y * ry + d2z * rz;
        // Numerators and denominators are kept apart so clamping can set a numerator to 0 or to
        // its denominator without dividing first.
        double denom = a * e - b * b, sDenom = denom, tDenom = denom;
        double sNum, tNum;
        // A zero denom means the segments are parallel or the first has zero length. In that case
        // s is fixed at 0 and t becomes the projection of start1 onto the second segment's line,
        // f/e.
        if (MathUtil.IsZero(denom)) {
            sNum = 0;
            sDenom = 1;
            tNum = f;
            tDenom = e;
        }
        else {
            sNum = b * f - e * c;
            tNum = a * f - b * c;
            // If the unclamped s falls below 0, s is clamped to the first segment's start. If it
            // exceeds 1, s goes to its end. In both cases t is recomputed for that endpoint as f/e
            // or (f+b)/e.
            if (sNum < 0) {
                sNum = 0;
                tNum = f;
                tDenom = e;
            }
            else if (sNum > sDenom) {
                sNum = sDenom;
                tNum = f + b;
                tDenom = e;
            }
        }
        // If t is clamped to 0 or 1, s is recomputed for that endpoint of the second segment, as
        // -c/a or (b-c)/a, and is clamped to [0,1] again. Setting sNum to sDenom means s=1.
        if (tNum < 0) {
            tNum = 0;
            if (-c < 0) {
                sNum = 0;
            }
            else if (-c > a) {
                sNum = sDenom;
            }
            else {
                sNum = -c;
                sDenom = a;
            }
        }
        else if (tNum > tDenom) {
            tNum = tDenom;
            if (-c + b < 0) {
                sNum = 0;
            }
            else if (-c + b > a) {
                sNum = sDenom;
            }
            else {
                sNum = -c + b;
                sDenom = a;
            }
        }
        double s;
        if (MathUtil.IsZero(sNum)) {
            s = 0;
        }
        else {
            s = sNum / sDenom;
        }
        double t;
        if (MathUtil.IsZero(tNum)) {
            t = 0;
        }
        else {
            t = tNum / tDenom;
        }
        double dx = rx + s * d1x - t * d2x;
        double dy = ry + s * d1y - t * d2y;
        double dz = rz + s * d1z - t * d2z;
        // Squared lengths are compared, so no square root is needed. With the default maxDistance
        // of 0, only points that coincide exactly pass.
        if (dx * dx + dy * dy + dz * dz <= maxDistance * maxDistance) {
            midpoint = new Point3((startX1 + s * d1x + (startX2 + t * d2x)) / 2, (startY1 + s * d1y + (startY2 + t * d2y)) / 2, (startZ1 + s * d1z + (startZ2 + t * d2z)) / 2);
            return true;
        }
        else {
            // The out parameter must be assigned on every path, so a miss reports Point3.Origin.
            midpoint = Point3.Origin;
            return false;
        }
    }

    public static bool SegmentSegmentIntersect(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2, out Point3 midpoint, double maxDistance = 0) => SegmentSegmentIntersect(start1.X, start1.Y, start1.Z,
    end1.X, end1.Y, end1.Z, start2.X, start2.Y, start2.Z, end2.X, end2.Y, end2.Z, out midpoint, maxDistance);
    /// <summary>
    /// A Box32 is read here as a segment from Start to End.
    /// </summary>
    public static bool SegmentSegmentIntersect(in Box32 first, in Box32 second, out Point3 midpoint, double maxDistance = 0) => SegmentSegmentIntersect(first.Start.X, first.Start.Y, first.Start.Z,
    first.End.X, first.End.Y, first.End.Z, second.Start.X, second.Start.Y, second.Start.Z, second.End.X, second.End.Y, second.End.Z, out midpoint, maxDistance);

    /// <summary>
    /// Projects the first segment's endpoints onto the second's line with ClosestPointOnLine. It
    /// then runs the clamped segment test between the first segment and that projected segment.
    /// </summary>
    public static bool SegmentSegmentClosestPoint(in Box32 first, in Box32 second, out Point3 midpoint, double maxDistance = 0) {
        ref readonly var p_begin = ref first.Start;
        ref readonly var p_end = ref first.End;
        var e_begin = BoxMath.ClosestPointOnLine(in second, in first.Start);
        var e_end = BoxMath.ClosestPointOnLine(in second, in first.End);
        return SegmentSegmentIntersect(in p_begin, in p_end, in e_begin, in e_end, out midpoint, maxDistance);
    }

    /// <summary>
    /// A ray-ray hit counts only when it also lies between the segment's Start and End. When the
    /// bounds check fails, hit keeps the value RayRayIntersect wrote.
    /// </summary>
    public static bool SegmentRayIntersect(in Box32 segment, in Pose ray, out Point3 hit, double maxDistance = 0) {
        var segmentRay = BoxMath.ToRay(in segment);
        if (RayRayIntersect(in segmentRay, in ray, out hit, maxDistance)) {
            return BoxMath.PointWithinBounds(in hit, in segment.Start, in segment.End);
        }
        return false;
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the bounds check runs only after the line has met the
    /// triangle.
    /// </summary>
    public static bool SegmentTriangleIntersect(in Box32 segment, in Triangle2 triangle, out Point3 hit) => LineTriangleIntersect(in segment, in triangle, out hit) && BoxMath.PointWithinBounds(in hit, in segment.Start, in segment.End);

    /// <summary>
    /// Same system as SegmentSegmentIntersect but without clamping. s and t are parameters on the
    /// infinite lines, so lines that pass close beyond either segment's ends also return true.
    /// </summary>
    public static bool SegmentSegmentDistanceCheck(double startX1, double startY1, double startZ1, double endX1, double endY1, double endZ1, double startX2,
    double startY2, double startZ2, double endX2, double endY2, double endZ2, out Point3 midpoint, double maxDistance = 0) {
        double d1x = endX1 - startX1, d2x = endX2 - startX2;
        double d1y = endY1 - startY1, d2y = endY2 - startY2;
        double d1z = endZ1 - startZ1, d2z = endZ2 - startZ2;
        double rx = startX1 - startX2, ry = startY1 - startY2, rz = startZ1 - startZ2;
        double a = d1x * d1x + d1y * d1y + d1z * d1z, b = d1x * d2x + d1y * d2y + d1z * d2z;
        double e = d2x * d2x + d2y * d2y + d2z * d2z, c = d1x * rx + d1y * ry + d1z * rz;
        double f = d2x * rx + d2y * ry + d2z * rz;
        double denom = a * e - b * b, s, t;
        if (MathUtil.IsZero(denom)) {
            s = 0;
            // In the parallel case s is 0 and t locates start1's projection on the second line. It
            // divides by b when b exceeds e, otherwise by e.
            if (b > e) {
                t = c / b;
            }
            else {
                t = f / e;
            }
        }
        else {
            s = (b * f - e * c) / denom;
            t = (a * f - b * c) / denom;
        }
        double dx = rx + s * d1x - t * d2x;
        double dy = ry + s * d1y - t * d2y;
        double dz = rz + s * d1z - t * d2z;
        if (dx * dx + dy * dy + dz * dz <= maxDistance * maxDistance) {
            midpoint = new Point3((startX1 + s * d1x + (startX2 + t * d2x)) / 2, (startY1 + s * d1y + (startY2 + t * d2y)) / 2,
            (startZ1 + s * d1z + (startZ2 + t * d2z)) / 2);
            return true;
        }
        else {
            midpoint = Point3.Origin;
            return false;
        }
    }

    /// <summary>
    /// Forwards to the clamped SegmentSegmentIntersect, so its result matches the Point3 overload.
    /// </summary>
    public static bool SegmentSegmentIntersect2(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2, out Point3 midpoint, double maxDistance = 0) => SegmentSegmentIntersect(start1.X,
    start1.Y, start1.Z, end1.X, end1.Y, end1.Z, start2.X, start2.Y, start2.Z, end2.X, end2.Y, end2.Z, out midpoint, maxDistance);
    public static bool SegmentSegmentDistanceCheck(in Box32 first, in Box32 second, out Point3 midpoint, double maxDistance = 0) => SegmentSegmentDistanceCheck(first.Start.X, first.Start.Y, first.Start.Z, first.End.X,
    first.End.Y, first.End.Z, second.Start.X, second.Start.Y, second.Start.Z, second.End.X, second.End.Y, second.End.Z, out midpoint, maxDistance);

    /// <summary>
    /// Cuts the triangle at Z equal to height and returns the cut as a 2D segment built from X and
    /// Y. A triangle whose three Z values are equal returns false, even if it lies at that height.
    /// </summary>
    public static bool SliceTriangleAtY(in Triangle2 triangle, double height, out Segment slice) {
        if (MathUtil.AreEqual(triangle.A.Z, triangle.B.Z) && MathUtil.AreEqual(triangle.B.Z, triangle.C.Z)) {
            slice = default;
            return false;
        }
        Point pointAB = Point.Origin, pointAC = Point.Origin, pointBC = Point.Origin;
        bool crossesAB = false, crossesAC = false, crossesBC = false;
        // An edge counts as crossing when its two Z values differ and height lies between them,
        // ends included. The inequality check keeps InverseLerp from working over a zero span.
        if (triangle.A.Z != triangle.B.Z && (triangle.A.Z <= height && triangle.B.Z >= height || triangle.B.Z <= height && triangle.A.Z >= height)) {
            double ratio = MathUtil.InverseLerp(triangle.A.Z, triangle.B.Z, height);
            pointAB = new Point(MathUtil.Lerp(triangle.A.X, triangle.B.X, ratio), MathUtil.Lerp(triangle.A.Y, triangle.B.Y, ratio));
            crossesAB = true;
        }
        if (triangle.A.Z != triangle.C.Z && (triangle.A.Z <= height && triangle.C.Z >= height || triangle.C.Z <= height && triangle.A.Z >= height)) {
            double ratio = MathUtil.InverseLerp(triangle.A.Z, triangle.C.Z, height);
            pointAC = new Point(MathUtil.Lerp(triangle.A.X, triangle.C.X, ratio), MathUtil.Lerp(triangle.A.Y, triangle.C.Y, ratio));
            crossesAC = true;
        }
        if (triangle.B.Z != triangle.C.Z && (triangle.B.Z <= height && triangle.C.Z >= height || triangle.C.Z <= height && triangle.B.Z >= height)) {
            double ratio = MathUtil.InverseLerp(triangle.B.Z, triangle.C.Z, height);
            pointBC = new Point(MathUtil.Lerp(triangle.B.X, triangle.C.X, ratio), MathUtil.Lerp(triangle.B.Y, triangle.C.Y, ratio));
            crossesBC = true;
        }
        // When height equals A.Z and the three edges all cross, pairing AB with AC would join two
        // crossings taken at vertex A. Example: A.Z=5, B.Z=0, C.Z=10 and height=5 skip this pair
        // and use AB with BC.
        if (crossesAB && crossesAC && !(crossesBC && triangle.A.Z == height)) {
            slice = new Segment(in pointAB, in pointAC);
            return true;
        }
        if (crossesAB && crossesBC) {
            slice = new Segment(in pointAB, in pointBC);
            return true;
        }
        if (crossesAC && crossesBC) {
            slice = new Segment(in pointAC, in pointBC);
            return true;
        }
        slice = default;
        return false;
    }

    /// <summary>
    /// The overlap takes the larger minimum and the smaller maximum on each axis. For example, x
    /// ranges [0,2] and [1,3] give [1,2]. Boxes that only touch produce a box of zero thickness and
    /// return true.
    /// </summary>
    public static bool IntersectBoxes(double minX1, double minY1, double minZ1, double maxX1, double maxY1, double maxZ1, double minX2,
    double minY2, double minZ2, double maxX2, double maxY2, double maxZ2, out Box3 intersection) {
        double minX = Math.Max(minX1, minX2), maxX = Math.Min(maxX1, maxX2);
        double minY = Math.Max(minY1, minY2), maxY = Math.Min(maxY1, maxY2);
        double minZ = Math.Max(minZ1, minZ2), maxZ = Math.Min(maxZ1, maxZ2);
        if (maxX >= minX && maxY >= minY && maxZ >= minZ) {
            intersection = new Box3(minX, minY, minZ, maxX, maxY, maxZ);
            return true;
        }
        else {
            intersection = Box3.Origin;
            return false;
        }
    }

    public static bool IntersectBoxes(in Box3 first, in Box3 second, out Box3 intersection) => IntersectBoxes(first.Min.X, first.Min.Y, first.Min.Z, first.Max.X, first.Max.Y, first.Max.Z,
    second.Min.X, second.Min.Y, second.Min.Z, second.Max.X, second.Max.Y, second.Max.Z, out intersection);

    /// <summary>
    /// Takes the segment point nearest the box center and reports overlap only if that point is
    /// inside the box.
    /// </summary>
    public static bool SegmentOverlapsBox2(in Box32 segment, in Box3 box) {
        ref readonly var p = ref segment;
        var b = box;
        var np = b.Center;
        var e = BoxMath.ClosestPointOnSegment(in p, in np);
        return BoxMath.PointInBox(in e, in box);
    }

    public static bool SegmentHitsTriangle(in Box32 segment, in Triangle2 triangle) => LineTriangleIntersect(in segment, in triangle, out var hit) && BoxMath.PointWithinBounds(in hit, in segment.Start, in segment.End);

    /// <summary>
    /// Solves Normal·(start + ac·Direction) = Distance for ac. Only values strictly between 0 and 1
    /// count, so an endpoint lying on the plane does not. A direction parallel to the plane returns
    /// false before the division.
    /// </summary>
    public static bool SegmentCrossesPlane(in Box32 segment, in Plane plane) {
        var direction = segment.Direction;
        var denom = Point3.Dot(in direction, in plane.Normal);
        if (MathUtil.IsZero(denom)) {
            return false;
        }
        var start = segment[0];
        var ac = -(Point3.Dot(in plane.Normal, in start) - plane.Distance) / denom;
        return ac > 0 && ac < 1;
    }

    public static bool SegmentIntersectsSphere(in Box32 segment, in Sphere sphere) {
        var a = BoxMath.ClosestPointOnSegment(in segment, in sphere.Center);
        return BoxMath.PointInSphere(in a, in sphere);
    }

    /// <summary>
    /// Same as SegmentOverlapsBox2, but the nearest point to the box center comes from
    /// ClosestPointOnLine instead of ClosestPointOnSegment.
    /// </summary>
    public static bool SegmentOverlapsBox(in Box32 segment, in Box3 box) {
        ref readonly var p = ref segment;
        var b = box;
        var np = b.Center;
        var e = BoxMath.ClosestPointOnLine(in p, in np);
        return BoxMath.PointInBox(in e, in box);
    }

    /// <summary>
    /// Returns true whenever the direction is not perpendicular to the plane normal, whatever the
    /// segment's extent.
    /// </summary>
    public static bool SegmentNotParallelToPlane(in Box32 segment, in Plane plane) {
        var d = segment.Direction;
        return !MathUtil.IsZero(Point3.Dot(in d, in plane.Normal));
    }

    /// <summary>
    /// Uses ClosestPointOnLine to the sphere center, where SegmentIntersectsSphere uses
    /// ClosestPointOnSegment.
    /// </summary>
    public static bool SegmentTouchesSphere(in Box32 segment, in Sphere sphere) {
        var a = BoxMath.ClosestPointOnLine(in segment, in sphere.Center);
        return BoxMath.PointInSphere(in a, in sphere);
    }

    public static bool RayOverlapsBox(in Pose ray, in Box3 box) {
        ref readonly var p = ref ray;
        var b = box;
        var np = b.Center;
        var e = BoxMath.ClosestPointOnRay(in p, in np);
        return BoxMath.PointInBox(in e, in box);
    }

    /// <summary>
    /// Uses the same plane equation as SegmentCrossesPlane. The lower bound is inclusive (t &gt;=
    /// 0), so a ray whose origin lies on the plane hits it.
    /// </summary>
    public static bool RayHitsPlane(in Pose ray, in Plane plane) {
        var denom = Point3.Dot(in ray.Direction, in plane.Normal);
        if (MathUtil.IsZero(denom)) {
            return false;
        }
        var t = -(Point3.Dot(in plane.Normal, in ray.Origin) - plane.Distance) / denom;
        return t >= 0;
    }

    public static bool RayHitsSphere(in Pose ray, in Sphere sphere) {
        var a = BoxMath.ClosestPointOnRay(in ray, in sphere.Center);
        return BoxMath.PointInSphere(in a, in sphere);
    }

    /// <summary>
    /// The comparisons are inclusive, so boxes sharing only a face, edge or corner count as
    /// overlapping.
    /// </summary>
    public static bool BoxesOverlap(double minX1, double minY1, double minZ1, double maxX1, double maxY1, double maxZ1, double minX2,
    double minY2, double minZ2, double maxX2, double maxY2, double maxZ2) {
        return minX1 <= maxX2 && maxX1 >= minX2
            && minY1 <= maxY2 && maxY1 >= minY2
            && minZ1 <= maxZ2 && maxZ1 >= minZ2;
    }

    public static bool BoxesOverlap(in Box3 first, in Box3 second) => BoxesOverlap(first.Min.X, first.Min.Y, first.Min.Z, first.Max.X, first.Max.Y, first.Max.Z, second.Min.X,
    second.Min.Y, second.Min.Z, second.Max.X, second.Max.Y, second.Max.Z);

    /// <summary>
    /// Tests only the triangle point nearest the box center against the box.
    /// </summary>
    public static bool BoxOverlapsTriangle(in Box3 box, in Triangle2 triangle) {
        ref readonly var p = ref triangle;
        var b = box;
        var np = b.Center;
        var e = BoxMath.ClosestPointOnTriangle(in p, in np);
        return BoxMath.PointInBox(in e, in box);
    }

    public static bool BoxIntersectsPlane(in Box3 box, in Plane plane) {
        ref readonly var p = ref plane;
        var b = box;
        var np = b.Center;
        var e = BoxMath.ClosestPointOnPlane(in p, in np);
        return BoxMath.PointInBox(in e, in box);
    }

    public static bool BoxOverlapsSphere(in Box3 box, in Sphere sphere) {
        var a = BoxMath.ClosestPointOnBox(in box, in sphere.Center);
        return BoxMath.PointInSphere(in a, in sphere);
    }

    /// <summary>
    /// Returns false only when all three vertices get the same classification from ClassifyPoint.
    /// Any vertex that differs means the plane splits the triangle.
    /// </summary>
    public static bool PlaneSplitsTriangle(in Triangle2 triangle, in Plane plane) {
        Orientation side = BoxMath.ClassifyPoint(in plane, in triangle.A);
        if (side == BoxMath.ClassifyPoint(in plane, in triangle.B)) {
            return side != BoxMath.ClassifyPoint(in plane, in triangle.C);
        }
        return true;
    }

    public static bool TriangleTouchesSphere(in Triangle2 triangle, in Sphere sphere) {
        var a = BoxMath.ClosestPointOnTriangle(in triangle, in sphere.Center);
        return BoxMath.PointInSphere(in a, in sphere);
    }

    /// <summary>
    /// Returns false only when the dot product of the two normals equals 1 under MathUtil.AreEqual,
    /// as it does for identical unit normals.
    /// </summary>
    public static bool IsNotUnitDistance(in Plane first, in Plane second) => !MathUtil.AreEqual(Point3.Dot(in first.Normal, in second.Normal), 1);

    /// <summary>
    /// Compares the squared distance from the sphere center to the plane against the squared
    /// radius, so no square root is needed.
    /// </summary>
    public static bool RayWithinSphere(in Plane plane, in Sphere sphere) => BoxMath.DistanceSquaredToPlane(in sphere.Center, in plane) <= sphere.Radius * sphere.Radius;

    /// <summary>
    /// Touching counts as overlap. For example, radii 1 and 2 with centers 3 apart give 9 &lt;= 9,
    /// which is true.
    /// </summary>
    public static bool SpheresOverlap(in Sphere first, in Sphere second) => Point3.DistanceSquared(in first.Center, in second.Center) <= (first.Radius + second.Radius) * (first.Radius + second.Radius);

    /// <summary>
    /// Returns the interval the triangle's vertices cover along the axis, as raw dot products that
    /// are not divided by the axis length.
    /// </summary>
    internal static (double min, double max) ProjectOnAxis(in Triangle2 triangle, in Point3 axis) {
        double min, max;
        {
            double
              d0 = Point3.Dot(in axis, in triangle.A),
              d1 = Point3.Dot(in axis, in triangle.B),
              d2 = Point3.Dot(in axis, in triangle.C);
            min = max = d0;
            // The else-if is enough here because a value below the current minimum cannot also
            // exceed the maximum, since min starts no greater than max.
            if (d1 < min) {
                min = d1;
            }
            else if (d1 > max) {
                max = d1;
            }
            if (d2 < min) {
                min = d2;
            }
            else if (d2 > max) {
                max = d2;
            }
        }
        return (min, max);
    }
}
