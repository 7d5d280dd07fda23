/*
 * Static helpers for 3D geometry on doubles: converting between planar and spatial segments,
 * rectangles and boxes, and computing lengths, interpolation, clamping, projection, distances,
 * containment, coplanarity and side-of tests. Most operations have one core overload that takes
 * raw x, y, z coordinates. Thin overloads unpack Point3, Box32 segments (Start and End), Pose
 * rays, Triangle2, Quad3, Box3, Plane or Sphere values and forward to it, so behavior changes
 * belong in the core overload. Distance helpers are layered: squared forms build on the
 * closest-point and projection routines, and the plain distances take their square root.
 * Bounding-box builders all start from Box3.Unit and grow it through the ExtendBoxWith methods.
 * None of these methods reads or writes fields, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Msf.Geometry;

/// <summary>
/// 三维几何计算。
/// </summary>
public static partial class BoxMath
{
    /// <summary>
    /// 三维线段转平面线段（Z被忽略）。
    /// </summary>
    public static Segment ToVector4(in Box32 segment)
    {
        // Keeps only X and Y of both ends and drops the Z values, so converting back with
        // ToSegment does not restore them.
        return new Segment(segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    /// <summary>
    /// 平面线段转三维线段（Z为零）。
    /// </summary>
    public static Box32 ToSegment(in Segment segment)
    {
        // Both ends get Z = 0; use ToSegmentWithZ or ToSegmentWithZAndW when the segment should
        // sit at another height.
        return new Box32(segment.X1, segment.Y1, 0d, segment.X2, segment.Y2, 0d);
    }

    /// <summary>
    /// 平面线段转三维线段（两端使用同一Z）。
    /// </summary>
    public static Box32 ToSegmentWithZ(in Segment segment, double z)
    {
        return new Box32(segment.X1, segment.Y1, z, segment.X2, segment.Y2, z);
    }

    /// <summary>
    /// 平面线段转三维线段（两端分别指定Z）。
    /// </summary>
    public static Box32 ToSegmentWithZAndW(in Segment segment, double z1, double z2)
    {
        // z1 goes with the first end (X1, Y1) and z2 with the second, so swapping the two
        // arguments tilts the segment the other way.
        return new Box32(segment.X1, segment.Y1, z1, segment.X2, segment.Y2, z2);
    }

    /// <summary>
    /// 线段转射线。
    /// </summary>
    public static Pose ToRay(in Box32 segment)
    {
        // The ray starts at the segment's Start and takes its Direction, so the segment's End
        // fixes only the heading, not a stopping point.
        return new Pose(in segment.Start, segment.Direction);
    }

    /// <summary>
    /// 长方体转平面矩形（Z被忽略）。
    /// </summary>
    public static Rectangle BoxToRect(in Box3 box)
    {
        // Uses only the X and Y of Min and Max, so the box's Z extent is lost.
        return new Rectangle(box.Min.X, box.Min.Y, box.Max.X, box.Max.Y);
    }

    /// <summary>
    /// 平面矩形转长方体。
    /// </summary>
    public static Box3 RectToBox(in Rectangle rect)
    {
        // Both corners go through the explicit Point-to-Point3 conversion, so the Z extent of the
        // resulting box is whatever that conversion produces.
        Point3 min = (Point3)rect.Min;
        Point3 max = (Point3)rect.Max;
        return new Box3(in min, in max);
    }

    /// <summary>
    /// 三角形所在平面。
    /// </summary>
    public static Plane TriangleToPlane(in Triangle2 triangle)
    {
        // The vertices are passed in A, B, C order, and that order is what the Plane constructor
        // receives.
        return new Plane(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// 向量长度。
    /// </summary>
    public static double Length(double dx, double dy, double dz)
    {
        // Example: (3, 4, 12) gives sqrt(9 + 16 + 144) = 13. When only comparing lengths,
        // LengthSquared skips the square root.
        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// 平方和。
    /// </summary>
    public static double LengthSquared(double dx, double dy, double dz)
    {
        return dx * dx + dy * dy + dz * dz;
    }

    /// <summary>
    /// 线段中点。
    /// </summary>
    public static Point3 Midpoint(double x1, double y1, double z1, double x2, double y2, double z2)
    {
        // Example: (0, 0, 0) and (4, 2, 6) give (2, 1, 3).
        return new Point3((x1 + x2) / 2d, (y1 + y2) / 2d, (z1 + z2) / 2d);
    }

    /// <summary>
    /// 沿线段较长的平面方向插值Z。
    /// </summary>
    public static double SelectInterpolation(double x1, double y1, double z1, double x2, double y2, double z2, double x, double y)
    {
        // Chooses the planar axis along which the segment spreads more, so Z is read off the wider
        // of the two XY spans. When |dx| equals |dy| the Y branch is taken. Example: from (0, 0)
        // to (10, 2) the X branch is used and the given y is ignored.
        if (Math.Abs(x2 - x1) > Math.Abs(y2 - y1))
        {
            return GeometryHelpers.InterpolateX(x1, z1, x2, z2, x);
        }
        // Same call as the X branch but fed the Y coordinates, so only one of x and y is ever
        // consulted.
        return GeometryHelpers.InterpolateX(y1, z1, y2, z2, y);
    }

    /// <summary>
    /// 沿边插值Z。
    /// </summary>
    public static double InterpolateAlongEdge(in Point3 start, in Point3 end, in Point point)
    {
        // Forwards only point.X and point.Y; the Z values interpolated are those of the edge's
        // ends.
        return SelectInterpolation(start.X, start.Y, start.Z, end.X, end.Y, end.Z, point.X, point.Y);
    }

    /// <summary>
    /// 两点间线性插值。
    /// </summary>
    public static Point3 LerpPoint(double x1, double y1, double z1, double x2, double y2, double z2, double t)
    {
        // Each axis is interpolated separately with the same t, so all three coordinates move in
        // step along the line through the two points.
        return new Point3(MathUtil.Lerp(x1, x2, t), MathUtil.Lerp(y1, y2, t), MathUtil.Lerp(z1, z2, t));
    }

    /// <summary>
    /// 两点间线性插值。
    /// </summary>
    public static Point3 LerpPoints(in Point3 start, in Point3 end, double t)
    {
        // Unpacks the two points and forwards to LerpPoint.
        return LerpPoint(start.X, start.Y, start.Z, end.X, end.Y, end.Z, t);
    }

    /// <summary>
    /// 点在线段上沿主方向的参数位置。
    /// </summary>
    public static double ClosestFeatureDistanceSquared(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz)
    {
        double dx = Math.Abs(x2 - x1);
        double dy = Math.Abs(y2 - y1);
        double dz = Math.Abs(z2 - z1);
        // Picks the axis with the largest absolute change. Ties go to X first, then Y, so Z is
        // used only when it strictly exceeds both. The value returned is MathUtil.InverseLerp
        // along that one axis, not a squared distance, and the point's other two coordinates are
        // ignored.
        if (dx >= dy && dx >= dz)
        {
            return MathUtil.InverseLerp(x1, x2, px);
        }
        if (dy >= dx && dy >= dz)
        {
            return MathUtil.InverseLerp(y1, y2, py);
        }
        return MathUtil.InverseLerp(z1, z2, pz);
    }

    /// <summary>
    /// 点在线段上沿主方向的参数位置。
    /// </summary>
    public static double TriangleClosestFeatureDistanceSquared(in Point3 start, in Point3 end, in Point3 point)
    {
        // Unpacks the three points and forwards; see ClosestFeatureDistanceSquared for how the
        // axis is chosen.
        return ClosestFeatureDistanceSquared(start.X, start.Y, start.Z, end.X, end.Y, end.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 从起点沿线段方向前进指定长度的点。
    /// </summary>
    public static Point3 NormalizePointScaled(double x1, double y1, double z1, double x2, double y2, double z2, double length)
    {
        // The segment length turns the requested length into a parameter t = length / distance for
        // LerpPoint. Example: from (0, 0, 0) to (0, 0, 10) with length 3 gives t = 0.3 and the
        // point (0, 0, 3).
        double distance = Distance(x1, y1, z1, x2, y2, z2);
        // A segment whose ends coincide has no direction, so the start point is returned instead
        // of dividing by zero.
        if (distance != 0d)
        {
            return LerpPoint(x1, y1, z1, x2, y2, z2, length / distance);
        }
        return new Point3(x1, y1, z1);
    }

    /// <summary>
    /// 从起点沿线段方向前进指定长度的点。
    /// </summary>
    public static Point3 NormalizeVectorScaled(in Point3 start, in Point3 end, double length)
    {
        // Unpacks the two points and forwards to NormalizePointScaled.
        return NormalizePointScaled(start.X, start.Y, start.Z, end.X, end.Y, end.Z, length);
    }

    /// <summary>
    /// 从线段起点沿线段方向前进指定长度的点。
    /// </summary>
    public static Point3 ScaleSegmentDirection(in Box32 segment, double length)
    {
        // Same as NormalizeVectorScaled, but the ends are read from the segment's Start and End.
        return NormalizePointScaled(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, length);
    }

    /// <summary>
    /// 将线段两端共缩短指定长度；长度不足时收缩到中点。
    /// </summary>
    public static void StepPointPair(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2, double amount)
    {
        // amount is the total shortening shared by both ends, so each end moves inward by amount /
        // 2.
        double length = Distance(x1, y1, z1, x2, y2, z2);
        // When the segment is shorter than the total shortening the ends would cross, so both
        // collapse onto the midpoint and the result has length zero.
        if (length < amount)
        {
            Point3 center = Midpoint(x1, y1, z1, x2, y2, z2);
            // Chained assignment puts both ends at the same coordinate, giving a zero-length pair
            // at the centre.
            x1 = x2 = center.X;
            y1 = y2 = center.Y;
            z1 = z2 = center.Z;
            return;
        }
        // factor is the fraction of the direction vector that each end moves. Example: length 10
        // and amount 4 give factor 0.2, so each end moves 2 units inward and the new length is 6.
        // When amount equals length, factor is 0.5 and both ends meet at the midpoint.
        double factor = amount / (2d * length);
        // The direction is taken from the original ends before either one moves, so both ends
        // shift by the same vector.
        double dx = x2 - x1;
        double dy = y2 - y1;
        double dz = z2 - z1;
        x1 = x1 + factor * dx;
        y1 = y1 + factor * dy;
        z1 = z1 + factor * dz;
        // The second end moves against the direction while the first moves along it, so both move
        // toward each other.
        x2 = x2 - factor * dx;
        y2 = y2 - factor * dy;
        z2 = z2 - factor * dz;
    }

    /// <summary>
    /// 将线段两端共缩短指定长度。
    /// </summary>
    public static Box32 StepSegment(in Box32 segment, double amount)
    {
        // Start and End are read into locals so their X, Y and Z can be passed by ref to
        // StepPointPair; the shortened pair then becomes a new Box32.
        Point3 start = segment.Start;
        Point3 end = segment.End;
        StepPointPair(ref start.X, ref start.Y, ref start.Z, ref end.X, ref end.Y, ref end.Z, amount);
        return new Box32(in start, in end);
    }

    /// <summary>
    /// 以中点为中心将线段伸长指定长度。
    /// </summary>
    public static void LerpPointPair(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2, double amount)
    {
        // The midpoint is taken before either end moves, so both ends are scaled about the same
        // fixed centre.
        Point3 center = Midpoint(x1, y1, z1, x2, y2, z2);
        double length = Distance(x1, y1, z1, x2, y2, z2);
        // Scaling each end's offset from the centre by (amount + length) / length makes the new
        // length length + amount. Example: length 10 and amount 4 give factor 1.4, so each end
        // moves from 5 to 7 units from the centre and the length becomes 14. A negative amount
        // shortens the segment instead.
        double factor = (amount + length) / length;
        x1 = center.X + factor * (x1 - center.X);
        y1 = center.Y + factor * (y1 - center.Y);
        z1 = center.Z + factor * (z1 - center.Z);
        x2 = center.X + factor * (x2 - center.X);
        y2 = center.Y + factor * (y2 - center.Y);
        z2 = center.Z + factor * (z2 - center.Z);
    }

    /// <summary>
    /// 以中点为中心将线段伸长指定长度。
    /// </summary>
    public static Box32 LerpSegment(in Box32 segment, double amount)
    {
        // Reads the ends through the indexer, 0 for the first and 1 for the second, then hands
        // their fields to LerpPointPair by ref.
        Point3 start = segment[0];
        Point3 end = segment[1];
        LerpPointPair(ref start.X, ref start.Y, ref start.Z, ref end.X, ref end.Y, ref end.Z, amount);
        return new Box32(in start, in end);
    }

    /// <summary>
    /// 三角形面积。
    /// </summary>
    public static double TriangleArea(in Point3 a, in Point3 b, in Point3 c)
    {
        // The area is half the length of the cross product of edges AB and AC.
        double abx = b.X - a.X;
        double aby = b.Y - a.Y;
        double abz = b.Z - a.Z;
        double acx = c.X - a.X;
        double acy = c.Y - a.Y;
        double acz = c.Z - a.Z;
        double crossX = aby * acz - acy * abz;
        double crossY = acx * abz - abx * acz;
        double crossZ = abx * acy - acx * aby;
        // Example: (0, 0, 0), (2, 0, 0), (0, 2, 0) give the cross product (0, 0, 4), so the area
        // is 2. Collinear points give 0.
        return Math.Sqrt(crossX * crossX + crossY * crossY + crossZ * crossZ) / 2d;
    }

    /// <summary>
    /// 三点所在平面在指定XY处的高度；平面竖直时为NaN。
    /// </summary>
    public static double PlaneHeightAt(in Point3 a, in Point3 b, in Point3 c, double x, double y)
    {
        double abx = b.X - a.X;
        double aby = b.Y - a.Y;
        double abz = b.Z - a.Z;
        double acx = c.X - a.X;
        double acy = c.Y - a.Y;
        double acz = c.Z - a.Z;
        // The cross product of AB and AC is a normal of the plane, and the plane is every point p
        // with normal · (p − a) = 0.
        double normalX = aby * acz - acy * abz;
        double normalY = abz * acx - acz * abx;
        double normalZ = abx * acy - acx * aby;
        // Solving that equation for Z needs the normal's Z part. When it is near zero the plane is
        // upright, or the three points are collinear, and no single height exists.
        if (MathUtil.IsZero(normalZ))
        {
            return double.NaN;
        }
        // Example: a = (0, 0, 1), b = (1, 0, 1), c = (0, 1, 2) give the normal (0, −1, 1); at (0,
        // 2) the height is −((0 − 2) / 1) + 1 = 3.
        return -((normalX * (x - a.X) + normalY * (y - a.Y)) / normalZ) + a.Z;
    }

    /// <summary>
    /// 三点所在平面在指定点处的高度。
    /// </summary>
    public static double PlaneHeightAtCoords(in Point3 a, in Point3 b, in Point3 c, in Point point)
    {
        // Only X and Y of point are used.
        return PlaneHeightAt(in a, in b, in c, point.X, point.Y);
    }

    /// <summary>
    /// 三角形所在平面在指定XY处的高度。
    /// </summary>
    public static double TriangleHeightAt(in Triangle2 triangle, double x, double y)
    {
        // Same as PlaneHeightAt, with the triangle's vertices in A, B, C order.
        return PlaneHeightAt(in triangle.A, in triangle.B, in triangle.C, x, y);
    }

    /// <summary>
    /// 三角形所在平面在指定点处的高度。
    /// </summary>
    public static double TriangleHeightAtCoords(in Triangle2 triangle, in Point point)
    {
        return PlaneHeightAt(in triangle.A, in triangle.B, in triangle.C, point.X, point.Y);
    }

    /// <summary>
    /// 平面在指定YZ处的X；无解时为NaN。
    /// </summary>
    public static double Constants(in Plane plane, double y, double z)
    {
        // The plane is read as Normal · p = Distance and solved for X. A near-zero Normal.X means
        // the plane runs parallel to the X axis and X cannot be found, so NaN is returned.
        if (!MathUtil.IsZero(plane.Normal.X))
        {
            // Example: Normal (1, 0, 0) with Distance 5 gives X = 5 for every y and z.
            return -(plane.Normal.Y * y + plane.Normal.Z * z - plane.Distance) / plane.Normal.X;
        }
        return double.NaN;
    }

    /// <summary>
    /// 平面在指定XZ处的Y；无解时为NaN。
    /// </summary>
    public static double PlaneYFromXZ(in Plane plane, double x, double z)
    {
        // Same approach as Constants but solved for Y, with NaN when Normal.Y is near zero.
        if (!MathUtil.IsZero(plane.Normal.Y))
        {
            return -(plane.Normal.X * x + plane.Normal.Z * z - plane.Distance) / plane.Normal.Y;
        }
        return double.NaN;
    }

    /// <summary>
    /// 平面在指定XY处的Z；无解时为NaN。
    /// </summary>
    public static double PlaneZFromXY(in Plane plane, double x, double y)
    {
        // Same approach solved for Z, with NaN when Normal.Z is near zero, which is a plane
        // standing upright.
        if (!MathUtil.IsZero(plane.Normal.Z))
        {
            return -(plane.Normal.X * x + plane.Normal.Y * y - plane.Distance) / plane.Normal.Z;
        }
        return double.NaN;
    }

    /// <summary>
    /// 平面在指定点处的Z。
    /// </summary>
    public static double PlaneZFromCoords(in Plane plane, in Point point)
    {
        // Only X and Y of point are used.
        return PlaneZFromXY(in plane, point.X, point.Y);
    }

    /// <summary>
    /// 平面的旋转角。
    /// </summary>
    public static Direction2D PlaneRotationAngle(in Plane plane)
    {
        // The normal is turned by a right angle about Z, its XY heading is read with
        // Direction2D.FromXY, and another right angle is added. Direction2D.Normalized then gives
        // the returned value.
        Rotation rotation = new Rotation();
        rotation.SetRotationZ(AngleConstants.RightAngle);
        Point3 rotated = rotation.Transform(in plane.Normal);
        Direction2D angle = Direction2D.FromXY(rotated.X, rotated.Y) + AngleConstants.RightAngle;
        return angle.Normalized;
    }

    /// <summary>
    /// 平面的倾角。
    /// </summary>
    public static Direction2D PlaneInclination(in Plane plane)
    {
        // Math.Acos of Normal.Z is the angle between the normal and the +Z axis when the normal
        // has unit length. Math.Acos returns NaN for arguments outside [−1, 1]. Example: a
        // horizontal plane with normal (0, 0, 1) gives 0.
        return Direction2D.FromRadians(Math.Acos(plane.Normal.Z));
    }

    /// <summary>
    /// 与法向量垂直的两个向量。
    /// </summary>
    public static (Point3, Point3) PerpendicularBasis(in Point3 normal)
    {
        // The branch is chosen by the largest absolute component, so each branch divides by the
        // biggest part of the normal, which is nonzero for any nonzero normal.
        Point3 abs = Point3.Abs(in normal);
        Point3 first;
        Point3 second;
        if (abs.X >= abs.Y && abs.X >= abs.Z)
        {
            // first is orthogonal to the normal, since its dot product is nY − nY + 0 = 0. second
            // has −1 in Z, and its dot with the normal is nZ(nX² + nY²)/(nX² + nY²) − nZ = 0.
            // Neither vector is normalized.
            first = new Point3(normal.Y / normal.X, -1d, 0d);
            double lengthXY = normal.X * normal.X + normal.Y * normal.Y;
            second = new Point3(normal.X * normal.Z / lengthXY, normal.Y * normal.Z / lengthXY, -1d);
        }
        else if (abs.Y >= abs.X && abs.Y >= abs.Z)
        {
            // Y-dominant branch: first = (−1, nX/nY, 0) gives the dot product −nX + nX = 0. second
            // is built as in the X branch, and its divisor is at least nY², so it is nonzero.
            first = new Point3(-1d, normal.X / normal.Y, 0d);
            double lengthXY = normal.X * normal.X + normal.Y * normal.Y;
            second = new Point3(normal.X * normal.Z / lengthXY, normal.Y * normal.Z / lengthXY, -1d);
        }
        else
        {
            // Z-dominant branch: the roles of Y and Z swap, so first = (−1, 0, nX/nZ) and second
            // has −1 in Y. Its divisor nX² + nZ² is at least nZ².
            first = new Point3(-1d, 0d, normal.X / normal.Z);
            double lengthXZ = normal.X * normal.X + normal.Z * normal.Z;
            second = new Point3(normal.X * normal.Y / lengthXZ, -1d, normal.Y * normal.Z / lengthXZ);
        }
        return (first, second);
    }

    /// <summary>
    /// 三角形外心。
    /// </summary>
    public static Point3 TriangleCircumcenter(in Point3 a, in Point3 b, in Point3 c)
    {
        // Unpacks the three points and forwards to CircumcenterOfCoords.
        return CircumcenterOfCoords(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z);
    }

    /// <summary>
    /// 三角形外心。
    /// </summary>
    public static Point3 TriangleCircumcenterOfTriangle(in Triangle2 triangle)
    {
        return TriangleCircumcenter(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// 四边形中心。
    /// </summary>
    public static Point3 QuadCenter(in Quad3 quad)
    {
        // Forwards the four corners in A, B, C, D order to QuadCenterOfPoints.
        return QuadCenterOfPoints(in quad.A, in quad.B, in quad.C, in quad.D);
    }

    /// <summary>
    /// 线段的包围长方体。
    /// </summary>
    public static Box3 SegmentBounds(in Box32 segment)
    {
        // Every bounds builder here starts from Box3.Unit and grows it with IncludePoint3D, so the
        // result is Box3.Unit after it has taken in each point; how that starting value reacts to
        // the first point is decided by IncludePoint3D.
        Box3 box = Box3.Unit;
        ExtendBoxWithSegment(in segment, ref box);
        return box;
    }

    /// <summary>
    /// 长方体规范化。
    /// </summary>
    public static Box3 NormalizeBox(in Box3 source)
    {
        // Passes the source's Min and Max back through IncludePoint3D, on the same path as the
        // other bounds builders.
        Box3 box = Box3.Unit;
        ExtendBoxWithBox(in source, ref box);
        return box;
    }

    /// <summary>
    /// 三角形的包围长方体。
    /// </summary>
    public static Box3 TriangleBounds(in Triangle2 triangle)
    {
        // The three vertices are added through ExtendBoxWithTriangle.
        Box3 box = Box3.Unit;
        ExtendBoxWithTriangle(in triangle, ref box);
        return box;
    }

    /// <summary>
    /// 四边形的包围长方体。
    /// </summary>
    public static Box3 QuadBounds(in Quad3 quad)
    {
        // The four corners are added through ExtendBoxWithQuad.
        Box3 box = Box3.Unit;
        ExtendBoxWithQuad(in quad, ref box);
        return box;
    }

    /// <summary>
    /// 球的包围长方体。
    /// </summary>
    public static Box3 SphereBounds(in Sphere sphere)
    {
        // Goes through ExtendBoxWithSphere, so the sphere's extent is whatever that method adds.
        Box3 box = Box3.Unit;
        ExtendBoxWithSphere(in sphere, ref box);
        return box;
    }

    /// <summary>
    /// 点集的包围长方体。
    /// </summary>
    public static Box3 PointListBounds(in IList<Point3> points)
    {
        // An empty list leaves the result at Box3.Unit, since ExtendBoxWithPoints then adds
        // nothing.
        Box3 box = Box3.Unit;
        ExtendBoxWithPoints(in points, ref box);
        return box;
    }

    /// <summary>
    /// 长方体扩展到包含线段。
    /// </summary>
    public static void ExtendBoxWithSegment(in Box32 segment, ref Box3 box)
    {
        // Including only the two ends is enough, because a straight segment never leaves the box
        // spanned by its ends.
        box.IncludePoint3D(in segment.Start);
        box.IncludePoint3D(in segment.End);
    }

    /// <summary>
    /// 长方体扩展到包含另一长方体。
    /// </summary>
    public static void ExtendBoxWithBox(in Box3 source, ref Box3 box)
    {
        // Min and Max alone suffice because they are opposite corners of the source.
        box.IncludePoint3D(in source.Min);
        box.IncludePoint3D(in source.Max);
    }

    /// <summary>
    /// 长方体扩展到包含三角形。
    /// </summary>
    public static void ExtendBoxWithTriangle(in Triangle2 triangle, ref Box3 box)
    {
        // box is passed by ref so the caller's box grows in place; the three vertices bound the
        // whole triangle.
        box.IncludePoint3D(in triangle.A);
        box.IncludePoint3D(in triangle.B);
        box.IncludePoint3D(in triangle.C);
    }

    /// <summary>
    /// 长方体扩展到包含四边形。
    /// </summary>
    public static void ExtendBoxWithQuad(in Quad3 quad, ref Box3 box)
    {
        // Four corners in A, B, C, D order; the box grows in place, as with the other
        // ExtendBoxWith methods.
        box.IncludePoint3D(in quad.A);
        box.IncludePoint3D(in quad.B);
        box.IncludePoint3D(in quad.C);
        box.IncludePoint3D(in quad.D);
    }

    /// <summary>
    /// 长方体扩展到包含点集。
    /// </summary>
    public static void ExtendBoxWithPoints(in IList<Point3> points, ref Box3 box)
    {
        // Points are added in list order, and an empty list leaves box as it was.
        foreach (Point3 point in points)
        {
            box.IncludePoint3D(in point);
        }
    }

    /// <summary>
    /// 线段上离指定点最近的点；点的投影落在线段内部时返回true。
    /// </summary>
    public static bool ClosestPointOnSegment(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz, out Point3 result)
    {
        // Works in coordinates relative to the first end: d is the segment direction and v points
        // from the first end to the query point.
        double dx = x2 - x1;
        double dy = y2 - y1;
        double dz = z2 - z1;
        double vx = px - x1;
        double vy = py - y1;
        double vz = pz - z1;
        // dot is the projection of v on d scaled by |d|², so its sign and size place the foot of
        // the perpendicular before, on or past the segment without any division.
        double dot = dx * vx + dy * vy + dz * vz;
        // A non-positive dot means the foot lies at or before the first end, so that end is the
        // answer, and true is returned only when the foot lands exactly on it. A zero-length
        // segment gives dot = 0, so it returns its single point with true.
        if (dot <= 0d)
        {
            result = new Point3(x1, y1, z1);
            return dot == 0d;
        }
        double lengthSquared = dx * dx + dy * dy + dz * dz;
        // dot ≥ |d|² means the foot lies at or beyond the second end, which is returned; true only
        // when it lands exactly on that end.
        if (lengthSquared <= dot)
        {
            result = new Point3(x2, y2, z2);
            return lengthSquared == dot;
        }
        // Inside the segment, t = dot / |d|² lies in (0, 1). Example: segment (0, 0, 0) to (4, 0,
        // 0) and point (1, 2, 0) give dot = 4 and |d|² = 16, so t = 0.25 and the result is (1, 0,
        // 0) with true. The point (−1, 0, 0) instead gets (0, 0, 0) with false.
        double t = dot / lengthSquared;
        result = new Point3(x1 + t * dx, y1 + t * dy, z1 + t * dz);
        return true;
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static bool ClosestPointOnSegmentCoords(in Point3 start, in Point3 end, double px, double py, double pz, out Point3 result)
    {
        // Unpacks the segment ends and forwards to ClosestPointOnSegment, returning its bool.
        return ClosestPointOnSegment(start.X, start.Y, start.Z, end.X, end.Y, end.Z, px, py, pz, out result);
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static bool ClosestPointOnSegmentVectors(in Point3 start, in Point3 end, in Point3 point, out Point3 result)
    {
        return ClosestPointOnSegment(start.X, start.Y, start.Z, end.X, end.Y, end.Z, point.X, point.Y, point.Z, out result);
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static bool SegmentClosestPointCoordsOut(in Box32 segment, double px, double py, double pz, out Point3 result)
    {
        return ClosestPointOnSegment(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, px, py, pz, out result);
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static bool SegmentClosestPointOut(in Box32 segment, in Point3 point, out Point3 result)
    {
        return ClosestPointOnSegment(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, point.X, point.Y, point.Z, out result);
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static Point3 ClosestPointOnSegmentValue(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz)
    {
        // The bool from ClosestPointOnSegment is dropped, so the point is returned whether or not
        // it was clamped to an end.
        ClosestPointOnSegment(x1, y1, z1, x2, y2, z2, px, py, pz, out Point3 result);
        return result;
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static Point3 ClosestPointOnSegmentOffset(in Point3 start, in Point3 end, double px, double py, double pz)
    {
        ClosestPointOnSegment(start.X, start.Y, start.Z, end.X, end.Y, end.Z, px, py, pz, out Point3 result);
        // Same as ClosestPointOnSegmentValue, with the ends given as Point3 values.
        return result;
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static Point3 ClosestPointOnSegmentPoints(in Point3 start, in Point3 end, in Point3 point)
    {
        ClosestPointOnSegment(start.X, start.Y, start.Z, end.X, end.Y, end.Z, point.X, point.Y, point.Z, out Point3 result);
        return result;
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static Point3 SegmentClosestPointCoords(in Box32 segment, double px, double py, double pz)
    {
        ClosestPointOnSegment(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, px, py, pz, out Point3 result);
        return result;
    }

    /// <summary>
    /// 线段上离指定点最近的点。
    /// </summary>
    public static Point3 SegmentClosestPointToPoint(in Box32 segment, in Point3 point)
    {
        ClosestPointOnSegment(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, point.X, point.Y, point.Z, out Point3 result);
        return result;
    }

    /// <summary>
    /// 点在直线上的投影。
    /// </summary>
    public static Point3 Interpolator(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz)
    {
        // Same setup as ClosestPointOnSegment, but t is never clamped, so the result can lie
        // outside the segment on the infinite line through both points. Example: line (0, 0, 0) to
        // (2, 0, 0) and point (5, 3, 0) give t = 10 / 4 = 2.5 and the result (5, 0, 0).
        double dx = x2 - x1;
        double dy = y2 - y1;
        double dz = z2 - z1;
        double vx = px - x1;
        double vy = py - y1;
        double vz = pz - z1;
        double dot = dx * vx + dy * vy + dz * vz;
        double lengthSquared = dx * dx + dy * dy + dz * dz;
        double t = dot / lengthSquared;
        return new Point3(x1 + t * dx, y1 + t * dy, z1 + t * dz);
    }

    /// <summary>
    /// 点在直线上的投影。
    /// </summary>
    public static Point3 ProjectPointOnLineCoords(in Point3 start, in Point3 end, double px, double py, double pz)
    {
        // Unpacks the line's two points and forwards to Interpolator.
        return Interpolator(start.X, start.Y, start.Z, end.X, end.Y, end.Z, px, py, pz);
    }

    /// <summary>
    /// 点在直线上的投影。
    /// </summary>
    public static Point3 ProjectPointOnLineVectors(in Point3 start, in Point3 end, in Point3 point)
    {
        return Interpolator(start.X, start.Y, start.Z, end.X, end.Y, end.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 点在线段所在直线上的投影。
    /// </summary>
    public static Point3 ProjectPointOnSegmentCoords(in Box32 segment, double px, double py, double pz)
    {
        return Interpolator(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, px, py, pz);
    }

    /// <summary>
    /// 点在线段所在直线上的投影。
    /// </summary>
    public static Point3 ProjectPointOnSegmentVector(in Box32 segment, in Point3 point)
    {
        return Interpolator(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 射线上离指定点最近的点。
    /// </summary>
    public static bool TryGetRayClosestPoint(in Pose ray, in Point3 point, out Point3 result)
    {
        // Forwards the coordinates to TryGetRayClosestPointCoords and returns its bool unchanged.
        return TryGetRayClosestPointCoords(in ray, point.X, point.Y, point.Z, out result);
    }

    /// <summary>
    /// 射线上离指定点最近的点。
    /// </summary>
    public static Point3 RayClosestPoint(in Pose ray, double px, double py, double pz)
    {
        // The bool from TryGetRayClosestPointCoords is dropped, and only the point is returned.
        TryGetRayClosestPointCoords(in ray, px, py, pz, out Point3 result);
        return result;
    }

    /// <summary>
    /// 射线上离指定点最近的点。
    /// </summary>
    public static Point3 RayClosestPointTo(in Pose ray, in Point3 point)
    {
        TryGetRayClosestPointCoords(in ray, point.X, point.Y, point.Z, out Point3 result);
        return result;
    }

    /// <summary>
    /// 将点限制在两角点构成的长方体内。
    /// </summary>
    public static Point3 ClampPointToBox(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz)
    {
        double x;
        // Each axis is clamped separately to the range between the two corners' values, taken with
        // Math.Min and Math.Max, so the corners may be given in any order.
        if (px < Math.Min(x1, x2))
        {
            x = Math.Min(x1, x2);
        }
        else if (px > Math.Max(x1, x2))
        {
            x = Math.Max(x1, x2);
        }
        else
        {
            x = px;
        }
        double y;
        if (py < Math.Min(y1, y2))
        {
            y = Math.Min(y1, y2);
        }
        else if (py > Math.Max(y1, y2))
        {
            y = Math.Max(y1, y2);
        }
        else
        {
            y = py;
        }
        double z;
        if (pz < Math.Min(z1, z2))
        {
            z = Math.Min(z1, z2);
        }
        else if (pz > Math.Max(z1, z2))
        {
            z = Math.Max(z1, z2);
        }
        else
        {
            z = pz;
        }
        // Example: corners (0, 0, 0) and (2, 2, 2) with point (3, −1, 1) give (2, 0, 1); a point
        // already inside comes back unchanged.
        return new Point3(x, y, z);
    }

    /// <summary>
    /// 将点限制在两角点构成的长方体内。
    /// </summary>
    public static Point3 ClampPointToBoxCoords(in Point3 corner1, in Point3 corner2, double px, double py, double pz)
    {
        // Unpacks both corners and forwards to ClampPointToBox.
        return ClampPointToBox(corner1.X, corner1.Y, corner1.Z, corner2.X, corner2.Y, corner2.Z, px, py, pz);
    }

    /// <summary>
    /// 将点限制在两角点构成的长方体内。
    /// </summary>
    public static Point3 ClampPointToBoxVectors(in Point3 corner1, in Point3 corner2, in Point3 point)
    {
        return ClampPointToBox(corner1.X, corner1.Y, corner1.Z, corner2.X, corner2.Y, corner2.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 将点限制在长方体内。
    /// </summary>
    public static Point3 ClampPointToBoxBounds(in Box3 box, double px, double py, double pz)
    {
        // The box's Min and Max are passed as the two corners; since ClampPointToBox sorts each
        // axis, a box with Min and Max swapped clamps to the same range.
        return ClampPointToBox(box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z, px, py, pz);
    }

    /// <summary>
    /// 将点限制在长方体内。
    /// </summary>
    public static Point3 ClampPointToBoxBoundsVector(in Box3 box, in Point3 point)
    {
        return ClampPointToBox(box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 三角形上离指定点最近的点。
    /// </summary>
    public static Point3 TriangleClosestPointCoords(in Triangle2 triangle, double px, double py, double pz)
    {
        // Wraps the coordinates in a Point3 for TriangleClosestPoint.
        Point3 point = new Point3(px, py, pz);
        return TriangleClosestPoint(in triangle, in point);
    }

    /// <summary>
    /// 点在平面上的投影。
    /// </summary>
    public static Point3 PlaneProjectPoint(in Plane plane, double px, double py, double pz)
    {
        // distance is the signed value Normal · p − Distance. It equals the true signed distance
        // when Normal has unit length, and the point is moved back along the normal by that
        // amount.
        double distance = plane.Normal.X * px + plane.Normal.Y * py + plane.Normal.Z * pz - plane.Distance;
        // A point already on the plane, as judged by MathUtil.IsZero, is returned unchanged.
        if (MathUtil.IsZero(distance))
        {
            return new Point3(px, py, pz);
        }
        // Example: plane with Normal (0, 0, 1) and Distance 2, and the point (1, 1, 5), give
        // distance 3 and the projection (1, 1, 2).
        return new Point3(px - distance * plane.Normal.X, py - distance * plane.Normal.Y, pz - distance * plane.Normal.Z);
    }

    /// <summary>
    /// 点在平面上的投影。
    /// </summary>
    public static Point3 PlaneProjectPointVector(in Plane plane, in Point3 point)
    {
        // Unpacks the point and forwards to PlaneProjectPoint.
        return PlaneProjectPoint(in plane, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 将点限制在球内。
    /// </summary>
    public static Point3 ClampPointToSphere(in Sphere sphere, in Point3 point)
    {
        // Forwards the coordinates to ClampPointToSphereCoords.
        return ClampPointToSphereCoords(in sphere, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 线段上离球心最近的点，限制到球面；线段在球外时返回true。
    /// </summary>
    public static bool TrySegmentSphereIntersection(in Sphere sphere, in Box32 segment, out Point3 result)
    {
        Point3 start = segment[0];
        Point3 end = segment[1];
        // The segment point nearest the sphere centre is found first; it is then moved along the
        // ray from the centre until it lies at exactly the radius.
        result = ClosestPointOnSegmentValue(start.X, start.Y, start.Z, end.X, end.Y, end.Z, sphere.Center.X, sphere.Center.Y, sphere.Center.Z);
        double distance = Point3.Distance(in sphere.Center, in result);
        // When the nearest point is the centre itself there is no direction to scale along, so
        // result stays at the centre.
        if (distance != 0d)
        {
            // scale > 1 pushes a point inside the sphere out to the surface, and scale < 1 pulls
            // an outside point in. Example: centre (0, 0, 0), radius 2 and nearest point (4, 0, 0)
            // give scale 0.5 and the result (2, 0, 0).
            double scale = sphere.Radius / distance;
            result.X = sphere.Center.X + scale * (result.X - sphere.Center.X);
            result.Y = sphere.Center.Y + scale * (result.Y - sphere.Center.Y);
            result.Z = sphere.Center.Z + scale * (result.Z - sphere.Center.Z);
        }
        // true means the segment stays outside the sphere. A segment that just touches the surface
        // gives false.
        return distance > sphere.Radius;
    }

    /// <summary>
    /// 两球之间的接近点；两球分离时返回true。
    /// </summary>
    public static bool TrySphereSphereIntersection(in Sphere first, in Sphere second, out Point3 result)
    {
        // First the point of the second sphere nearest the first centre is found, then that point
        // is clamped into the first sphere through ClampPointToSphere.
        Point3 towardFirst = ClampPointToSphere(in second, in first.Center);
        result = ClampPointToSphere(in first, in towardFirst);
        // The squared centre distance is compared with the squared sum of the radii, which avoids
        // a square root. Spheres that just touch give false.
        return Point3.DistanceSquared(in first.Center, in second.Center) > MathUtil.Square(first.Radius + second.Radius);
    }

    /// <summary>
    /// 三点叉积分量是否相等。
    /// </summary>
    public static bool IsPointInTriangle2D(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double tolerance = 1e-10)
    {
        // Builds the cross product of edges 1→2 and 1→3; collinear points give the zero vector.
        double abx = x2 - x1;
        double aby = y2 - y1;
        double abz = z2 - z1;
        double acx = x3 - x1;
        double acy = y3 - y1;
        double acz = z3 - z1;
        double crossX = aby * acz - acy * abz;
        double crossY = acx * abz - abx * acz;
        double crossZ = abx * acy - acx * aby;
        // true only when all three cross-product components agree within tolerance. The zero
        // vector from collinear points always passes, and so does any cross product whose three
        // components are equal.
        if (MathUtil.AreEqual(crossX, crossY, tolerance))
        {
            return MathUtil.AreEqual(crossY, crossZ, tolerance);
        }
        return false;
    }

    /// <summary>
    /// 三点叉积分量是否相等。
    /// </summary>
    public static bool IsPointInTriangle2DVectors(in Point3 a, in Point3 b, in Point3 c, double tolerance = 1e-10)
    {
        return IsPointInTriangle2D(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, tolerance);
    }

    /// <summary>
    /// 三点是否共线（按到直线的距离判断）。
    /// </summary>
    public static bool IsPointNearTriangleEdges(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double tolerance = 1e-10)
    {
        // The point opposite the longest edge is measured against that edge's line, which has a
        // length unless all three points coincide. The squared distance is compared with tolerance
        // squared, so tolerance is a plain distance.
        double distance12 = SquaredDistance(x1, y1, z1, x2, y2, z2);
        double distance23 = SquaredDistance(x2, y2, z2, x3, y3, z3);
        double distance31 = SquaredDistance(x3, y3, z3, x1, y1, z1);
        if (distance12 >= distance23)
        {
            if (distance12 >= distance31)
            {
                // Example: (0, 0, 0), (4, 0, 0) and (2, 1e-12, 0) make edge 1–2 the longest, and
                // the third point's squared distance of 1e-24 is below 1e-20, so the points count
                // as collinear.
                return SquaredDistanceToLine(x3, y3, z3, x1, y1, z1, x2, y2, z2) <= tolerance * tolerance;
            }
            return SquaredDistanceToLine(x2, y2, z2, x3, y3, z3, x1, y1, z1) <= tolerance * tolerance;
        }
        if (distance23 >= distance31)
        {
            return SquaredDistanceToLine(x1, y1, z1, x2, y2, z2, x3, y3, z3) <= tolerance * tolerance;
        }
        return SquaredDistanceToLine(x2, y2, z2, x3, y3, z3, x1, y1, z1) <= tolerance * tolerance;
    }

    /// <summary>
    /// 三点是否共线（按到直线的距离判断）。
    /// </summary>
    public static bool IsPointNearTriangleEdgesVectors(in Point3 a, in Point3 b, in Point3 c, double tolerance = 1e-10)
    {
        // Unpacks the three points and forwards to IsPointNearTriangleEdges.
        return IsPointNearTriangleEdges(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, tolerance);
    }

    /// <summary>
    /// 两条直线方向是否平行。
    /// </summary>
    public static bool AreQuadPlanesEqual(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4, double tolerance = 1e-10)
    {
        // d1 = p1 − p2 and d2 = p3 − p4 are the two directions. Each check below tests one
        // component of their cross product against zero, in the form a·b = c·d.
        double dx1 = x1 - x2;
        double dx2 = x3 - x4;
        double dy1 = y1 - y2;
        double dy2 = y3 - y4;
        double dz1 = z1 - z2;
        double dz2 = z3 - z4;
        // The tests compare products of coordinates, so tolerance is measured against values that
        // grow with the square of segment lengths. Example: d1 = (1, 2, 0) and d2 = (2, 4, 0) give
        // 2·2 = 4·1, 0 = 0 and 0 = 0, so the result is true. A zero-length direction passes all
        // three checks.
        if (!MathUtil.AreEqual(dy1 * dx2, dy2 * dx1, tolerance))
        {
            return false;
        }
        if (!MathUtil.AreEqual(dz1 * dy2, dz2 * dy1, tolerance))
        {
            return false;
        }
        return MathUtil.AreEqual(dx1 * dz2, dx2 * dz1, tolerance);
    }

    /// <summary>
    /// 两条直线方向是否平行。
    /// </summary>
    public static bool AreQuadPlanesEqualVectors(in Point3 a, in Point3 b, in Point3 c, in Point3 d, double tolerance = 1e-10)
    {
        return AreQuadPlanesEqual(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, d.X, d.Y, d.Z, tolerance);
    }

    /// <summary>
    /// 两条线段方向是否平行。
    /// </summary>
    public static bool AreQuadPlanesEqualSegments(in Box32 first, in Box32 second, double tolerance = 1e-10)
    {
        // Each segment's Start and End are passed as one point pair.
        return AreQuadPlanesEqualVectors(in first.Start, in first.End, in second.Start, in second.End, tolerance);
    }

    /// <summary>
    /// 点是否落在线段上。
    /// </summary>
    public static bool IsSegmentTouchingTriangle(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2, double tolerance = 1e-10)
    {
        // A cheap range test comes first: on every axis the point must lie between the two ends,
        // in either order, before the costlier collinearity test runs.
        bool insideX = (MathUtil.IsLessOrEqual(x1, px) && MathUtil.IsLessOrEqual(px, x2))
            || (MathUtil.IsLessOrEqual(x2, px) && MathUtil.IsLessOrEqual(px, x1));
        if (!insideX)
        {
            return false;
        }
        bool insideY = (MathUtil.IsLessOrEqual(y1, py) && MathUtil.IsLessOrEqual(py, y2))
            || (MathUtil.IsLessOrEqual(y2, py) && MathUtil.IsLessOrEqual(py, y1));
        if (!insideY)
        {
            return false;
        }
        bool insideZ = (MathUtil.IsLessOrEqual(z1, pz) && MathUtil.IsLessOrEqual(pz, z2))
            || (MathUtil.IsLessOrEqual(z2, pz) && MathUtil.IsLessOrEqual(pz, z1));
        if (!insideZ)
        {
            return false;
        }
        // With a positive tolerance, the point must lie within tolerance of the line through the
        // ends. Otherwise the cross-product test of IsPointInTriangle2D runs with its fixed 1e-10.
        if (tolerance > 0d)
        {
            return IsPointNearTriangleEdges(x1, y1, z1, x2, y2, z2, px, py, pz, tolerance);
        }
        return IsPointInTriangle2D(x1, y1, z1, x2, y2, z2, px, py, pz, 1e-10);
    }

    /// <summary>
    /// 点是否落在线段上。
    /// </summary>
    public static bool IsPointTouchingTriangle(in Point3 point, in Box32 segment, double tolerance = 1e-10)
    {
        // Unpacks the point and the segment ends in the order IsSegmentTouchingTriangle expects,
        // with the point first.
        return IsSegmentTouchingTriangle(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, tolerance);
    }

    /// <summary>
    /// 点是否在线段所在直线上。
    /// </summary>
    public static bool IsPointNearTriangleEdgesPermuted(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2, double tolerance = 1e-10)
    {
        // Reorders the arguments so the segment ends come first and the point last, as
        // IsPointNearTriangleEdges expects. No range check is made, so any point on the infinite
        // line passes.
        return IsPointNearTriangleEdges(x1, y1, z1, x2, y2, z2, px, py, pz, tolerance);
    }

    /// <summary>
    /// 点是否在线段所在直线上。
    /// </summary>
    public static bool IsPointNearTriangleSegment(in Point3 point, in Box32 segment, double tolerance = 1e-10)
    {
        // Unpacks the point and the segment's Start and End and forwards.
        return IsPointNearTriangleEdgesPermuted(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, tolerance);
    }

    /// <summary>
    /// 点是否在射线上。
    /// </summary>
    public static bool IsPointOnRay(in Point3 point, in Pose ray, double tolerance = 1e-10)
    {
        // Forwards the point's coordinates to IsPointOnRayCoords.
        return IsPointOnRayCoords(point.X, point.Y, point.Z, in ray, tolerance);
    }

    /// <summary>
    /// 点是否在三角形内。
    /// </summary>
    public static bool IsPointInTriangleCoords(double px, double py, double pz, in Triangle2 triangle)
    {
        Point3 point = new Point3(px, py, pz);
        // Wraps the coordinates in a Point3 for IsPointInTriangle.
        return IsPointInTriangle(in point, in triangle);
    }

    /// <summary>
    /// 点是否在两角点构成的长方体内。
    /// </summary>
    public static bool IsInBoxRange(double px, double py, double pz, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // The usual test, with min at or below max on each axis and boundaries included.
        if (minX <= px && px <= maxX && minY <= py && py <= maxY && minZ <= pz && pz <= maxZ)
        {
            return true;
        }
        // Also accepts a box given with min and max swapped on all three axes at once. Corners
        // swapped on only some axes match neither test, which is why IsPointInBoxOfPoints sorts
        // them first.
        return maxX <= px && px <= minX && maxY <= py && py <= minY && maxZ <= pz && pz <= minZ;
    }

    /// <summary>
    /// 点是否在两角点构成的长方体内。
    /// </summary>
    public static bool IsPointInBoxRange(in Point3 point, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // Forwards the point's coordinates with the six bounds unchanged.
        return IsInBoxRange(point.X, point.Y, point.Z, minX, minY, minZ, maxX, maxY, maxZ);
    }

    /// <summary>
    /// 点是否在长方体内。
    /// </summary>
    public static bool IsCoordsInBox(double px, double py, double pz, in Box3 box)
    {
        return IsInBoxRange(px, py, pz, box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z);
    }

    /// <summary>
    /// 点是否在长方体内。
    /// </summary>
    public static bool IsPointInBox(in Point3 point, in Box3 box)
    {
        // Passes Min and Max unsorted, so a Box3 whose Min exceeds Max on only some axes contains
        // no point.
        return IsInBoxRange(point.X, point.Y, point.Z, box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z);
    }

    /// <summary>
    /// 点是否在两点构成的长方体内。
    /// </summary>
    public static bool IsPointInBoxOfPoints(in Point3 point, in Point3 corner1, in Point3 corner2)
    {
        // Sorting each axis with Math.Min and Math.Max lets the two corners be given in any order.
        return IsInBoxRange(point.X, point.Y, point.Z,
            Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y), Math.Min(corner1.Z, corner2.Z),
            Math.Max(corner1.X, corner2.X), Math.Max(corner1.Y, corner2.Y), Math.Max(corner1.Z, corner2.Z));
    }

    /// <summary>
    /// 点是否在球内。
    /// </summary>
    public static bool IsPointInSphere(double px, double py, double pz, in Sphere sphere)
    {
        // Squared distance against squared radius avoids a square root; a point on the surface
        // counts as inside.
        return SquaredDistance(px, py, pz, sphere.Center.X, sphere.Center.Y, sphere.Center.Z) <= sphere.Radius * sphere.Radius;
    }

    /// <summary>
    /// 点是否在球内。
    /// </summary>
    public static bool IsPointInSphereVector(in Point3 point, in Sphere sphere)
    {
        return IsPointInSphere(point.X, point.Y, point.Z, in sphere);
    }

    /// <summary>
    /// 线段两端是否都在长方体内。
    /// </summary>
    public static bool IsSegmentInBoxRange(double x1, double y1, double z1, double x2, double y2, double z2, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // Both ends are checked against the same box. Since a box is convex, a segment with both
        // ends inside lies wholly inside it.
        return IsInBoxRange(x1, y1, z1, minX, minY, minZ, maxX, maxY, maxZ) && IsInBoxRange(x2, y2, z2, minX, minY, minZ, maxX, maxY, maxZ);
    }

    /// <summary>
    /// 线段两端是否都在长方体内。
    /// </summary>
    public static bool IsSegmentInBoxVectors(in Point3 start, in Point3 end, in Point3 min, in Point3 max)
    {
        return IsSegmentInBoxRange(start.X, start.Y, start.Z, end.X, end.Y, end.Z, min.X, min.Y, min.Z, max.X, max.Y, max.Z);
    }

    /// <summary>
    /// 线段两端是否都在长方体内。
    /// </summary>
    public static bool IsSegmentInBox(in Box32 segment, in Box3 box)
    {
        // The segment's Start and End and the box's Min and Max are unpacked and forwarded.
        return IsSegmentInBoxRange(segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z, box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z);
    }

    /// <summary>
    /// 两角点是否都在长方体内。
    /// </summary>
    public static bool IsSegmentInBoxDoubles(double x1, double y1, double z1, double x2, double y2, double z2, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // Same test as IsSegmentInBoxRange, applied here to two box corners.
        return IsInBoxRange(x1, y1, z1, minX, minY, minZ, maxX, maxY, maxZ) && IsInBoxRange(x2, y2, z2, minX, minY, minZ, maxX, maxY, maxZ);
    }

    /// <summary>
    /// 两角点是否都在长方体内。
    /// </summary>
    public static bool IsSegmentInBoxVectorsSet(in Point3 corner1, in Point3 corner2, in Point3 min, in Point3 max)
    {
        return IsSegmentInBoxDoubles(corner1.X, corner1.Y, corner1.Z, corner2.X, corner2.Y, corner2.Z, min.X, min.Y, min.Z, max.X, max.Y, max.Z);
    }

    /// <summary>
    /// 长方体是否在另一长方体内。
    /// </summary>
    public static bool IsBoxInBox(in Box3 inner, in Box3 outer)
    {
        // The inner box's Min and Max are tested as points. For an axis-aligned box, having those
        // two corners inside means the whole box is inside.
        return IsSegmentInBoxDoubles(inner.Min.X, inner.Min.Y, inner.Min.Z, inner.Max.X, inner.Max.Y, inner.Max.Z, outer.Min.X, outer.Min.Y, outer.Min.Z, outer.Max.X, outer.Max.Y, outer.Max.Z);
    }

    /// <summary>
    /// 三角形是否在长方体内。
    /// </summary>
    public static bool IsTriangleInBoxRange(in Triangle2 triangle, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // Stops at the first vertex outside the box; a triangle is convex, so three vertices
        // inside keep the whole triangle inside.
        return IsPointInBoxRange(in triangle.A, minX, minY, minZ, maxX, maxY, maxZ)
            && IsPointInBoxRange(in triangle.B, minX, minY, minZ, maxX, maxY, maxZ)
            && IsPointInBoxRange(in triangle.C, minX, minY, minZ, maxX, maxY, maxZ);
    }

    /// <summary>
    /// 三角形是否在长方体内。
    /// </summary>
    public static bool IsTriangleInBox(in Triangle2 triangle, in Box3 box)
    {
        return IsTriangleInBoxRange(in triangle, box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z);
    }

    /// <summary>
    /// 四边形是否在长方体内。
    /// </summary>
    public static bool IsQuadInBoxRange(in Quad3 quad, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // Same vertex-by-vertex test as for triangles, with the fourth corner D.
        return IsPointInBoxRange(in quad.A, minX, minY, minZ, maxX, maxY, maxZ)
            && IsPointInBoxRange(in quad.B, minX, minY, minZ, maxX, maxY, maxZ)
            && IsPointInBoxRange(in quad.C, minX, minY, minZ, maxX, maxY, maxZ)
            && IsPointInBoxRange(in quad.D, minX, minY, minZ, maxX, maxY, maxZ);
    }

    /// <summary>
    /// 四边形是否在长方体内。
    /// </summary>
    public static bool IsQuadInBox(in Quad3 quad, in Box3 box)
    {
        return IsQuadInBoxRange(in quad, box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z);
    }

    /// <summary>
    /// 球是否在长方体内。
    /// </summary>
    public static bool IsSphereInBoxRange(in Sphere sphere, double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
    {
        // The six values become a Box3, and the check goes through IsSphereInBox.
        Box3 box = new Box3(minX, minY, minZ, maxX, maxY, maxZ);
        return IsSphereInBox(in sphere, in box);
    }

    /// <summary>
    /// 球是否在长方体内。
    /// </summary>
    public static bool IsSphereInBox(in Sphere sphere, in Box3 box)
    {
        // The sphere is replaced by its bounding box from SphereBounds, and that box must fit, so
        // this test is as tight as SphereBounds is.
        Box3 bounds = SphereBounds(in sphere);
        return IsBoxInBox(in bounds, in box);
    }

    /// <summary>
    /// 点集是否都在长方体内。
    /// </summary>
    public static bool AllPointsInBox(IList<Point3> points, Box3 box)
    {
        // Enumerable.All stops at the first point outside the box and returns true for an empty
        // list.
        return points.All(point => IsPointInBox(in point, in box));
    }

    /// <summary>
    /// 第四点是否在前三点所在平面上。
    /// </summary>
    public static bool IsCoplanarPoint(in Point3 a, in Point3 b, in Point3 c, in Point3 point, double tolerance = 1e-10)
    {
        Plane plane = new Plane(in a, in b, in c);
        // PlaneDistance returns the squared distance, so it is compared with tolerance squared and
        // tolerance stays a plain distance.
        return MathUtil.IsLessOrEqual(PlaneDistance(in point, in plane), tolerance * tolerance);
    }

    /// <summary>
    /// 四点是否共面。
    /// </summary>
    public static bool IsCoplanarWithEdges(in Point3 a, in Point3 b, in Point3 c, in Point3 d, double tolerance = 1e-10)
    {
        // When both c and d are collinear with a and b, all four points lie on one line and are
        // coplanar. This case is caught first because a, b and c then do not define a plane.
        if (IsPointNearTriangleEdgesVectors(in a, in b, in c, tolerance) && IsPointNearTriangleEdgesVectors(in a, in b, in d, tolerance))
        {
            return true;
        }
        return IsCoplanarPoint(in a, in b, in c, in d, tolerance);
    }

    /// <summary>
    /// 两条线段是否共面。
    /// </summary>
    public static bool AreSegmentsCoplanar(in Box32 first, in Box32 second, double tolerance = 1e-10)
    {
        // Each segment's Start and End become the four points tested.
        return IsCoplanarWithEdges(in first.Start, in first.End, in second.Start, in second.End, tolerance);
    }

    /// <summary>
    /// 两条射线是否共面。
    /// </summary>
    public static bool AreRaysIntersecting(Pose first, Pose second)
    {
        // Each ray is reduced to two points, its origin and its point at parameter 1, so the test
        // becomes whether those four points share a plane.
        Point3 firstEnd = first.PointAt(1d);
        Point3 secondEnd = second.PointAt(1d);
        if (IsPointNearTriangleEdgesVectors(in first.Origin, in firstEnd, in secondEnd, 1e-10)
            && IsPointNearTriangleEdgesVectors(in second.Origin, in secondEnd, in firstEnd, 1e-10))
        {
            return true;
        }
        // Otherwise the second ray's point at 1 is tested against the plane through the first
        // origin, the second origin and the first ray's point at 1.
        return IsCoplanarPoint(in first.Origin, in second.Origin, in firstEnd, in secondEnd, 1e-10);
    }

    /// <summary>
    /// 两个三角形是否共面。
    /// </summary>
    public static bool AreTrianglesCoplanar(in Triangle2 first, in Triangle2 second)
    {
        // Each vertex of the second triangle is measured against the plane of the first, with a
        // fixed tolerance of 1e-10.
        return IsCoplanarPoint(in first.A, in first.B, in first.C, in second.A, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.B, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.C, 1e-10);
    }

    /// <summary>
    /// 两个四边形是否共面。
    /// </summary>
    public static bool AreQuadsCoplanar(in Quad3 first, in Quad3 second)
    {
        // The second quad's vertices are tested against the plane through the first quad's A, B
        // and C; the first quad's own D is not checked.
        return IsCoplanarPoint(in first.A, in first.B, in first.C, in second.D, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.A, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.B, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.C, 1e-10)
            && IsCoplanarPoint(in first.A, in first.B, in first.C, in second.D, 1e-10);
    }

    /// <summary>
    /// 两点间距离的平方。
    /// </summary>
    public static double SquaredDistance(double x1, double y1, double z1, double x2, double y2, double z2)
    {
        double dx = x1 - x2;
        double dy = y1 - y2;
        double dz = z1 - z2;
        return dx * dx + dy * dy + dz * dz;
    }

    /// <summary>
    /// 两点间距离。
    /// </summary>
    public static double Distance(double x1, double y1, double z1, double x2, double y2, double z2)
    {
        double dx = x1 - x2;
        double dy = y1 - y2;
        double dz = z1 - z2;
        return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// 点到线段距离的平方。
    /// </summary>
    public static double SquaredDistanceToSegment(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2)
    {
        // The nearest segment point comes from ClosestPointOnSegmentValue, so a query point beyond
        // an end is measured to that end.
        Point3 closest = ClosestPointOnSegmentValue(x1, y1, z1, x2, y2, z2, px, py, pz);
        return SquaredDistance(px, py, pz, closest.X, closest.Y, closest.Z);
    }

    /// <summary>
    /// 点到线段距离的平方。
    /// </summary>
    public static double SquaredDistanceToSegmentCoords(double px, double py, double pz, in Point3 start, in Point3 end)
    {
        // Unpacks the segment ends and forwards to SquaredDistanceToSegment.
        return SquaredDistanceToSegment(px, py, pz, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段距离的平方。
    /// </summary>
    public static double SquaredDistanceToSegmentVectors(in Point3 point, in Point3 start, in Point3 end)
    {
        return SquaredDistanceToSegment(point.X, point.Y, point.Z, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段距离的平方。
    /// </summary>
    public static double SquaredDistanceToSegmentPair(double px, double py, double pz, in Box32 segment)
    {
        return SquaredDistanceToSegment(px, py, pz, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到线段距离的平方。
    /// </summary>
    public static double SquaredDistanceToSegmentOf(in Point3 point, in Box32 segment)
    {
        return SquaredDistanceToSegment(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到直线距离的平方。
    /// </summary>
    public static double SquaredDistanceToLine(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2)
    {
        // Unlike SquaredDistanceToSegment, the projection here is not clamped, so this measures to
        // the infinite line.
        Point3 projection = Interpolator(x1, y1, z1, x2, y2, z2, px, py, pz);
        return SquaredDistance(px, py, pz, projection.X, projection.Y, projection.Z);
    }

    /// <summary>
    /// 点到直线距离的平方。
    /// </summary>
    public static double SquaredDistanceToLineCoords(double px, double py, double pz, in Point3 start, in Point3 end)
    {
        // Unpacks the line's points and forwards to SquaredDistanceToLine.
        return SquaredDistanceToLine(px, py, pz, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到直线距离的平方。
    /// </summary>
    public static double SquaredDistanceToLineVectors(in Point3 point, in Point3 start, in Point3 end)
    {
        return SquaredDistanceToLine(point.X, point.Y, point.Z, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段所在直线距离的平方。
    /// </summary>
    public static double SquaredDistanceToLineOfSegment(double px, double py, double pz, in Box32 segment)
    {
        return SquaredDistanceToLine(px, py, pz, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到线段所在直线距离的平方。
    /// </summary>
    public static double SquaredDistanceToLineOf(in Point3 point, in Box32 segment)
    {
        return SquaredDistanceToLine(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到射线距离的平方。
    /// </summary>
    public static double SquaredDistanceToRay(double px, double py, double pz, in Pose ray)
    {
        // The ray's nearest point comes from RayClosestPoint, and the squared distance is then
        // taken to that point.
        Point3 closest = RayClosestPoint(in ray, px, py, pz);
        return SquaredDistance(px, py, pz, closest.X, closest.Y, closest.Z);
    }

    /// <summary>
    /// 点到射线距离的平方。
    /// </summary>
    public static double SquaredDistanceToRayVector(in Point3 point, in Pose ray)
    {
        return SquaredDistanceToRay(point.X, point.Y, point.Z, in ray);
    }

    /// <summary>
    /// 点到平面距离的平方。
    /// </summary>
    public static double PlaneDistanceCoords(double px, double py, double pz, in Plane plane)
    {
        // Squares the signed value Normal · p − Distance, which is the squared distance when
        // Normal has unit length. Squaring drops the sign.
        return MathUtil.Square(plane.Normal.X * px + plane.Normal.Y * py + plane.Normal.Z * pz - plane.Distance);
    }

    /// <summary>
    /// 点到平面距离的平方。
    /// </summary>
    public static double PlaneDistance(in Point3 point, in Plane plane)
    {
        return PlaneDistanceCoords(point.X, point.Y, point.Z, in plane);
    }

    /// <summary>
    /// 两条线段间最短距离的平方。
    /// </summary>
    public static double SquaredDistanceBetweenSegments(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
    {
        // u and v are the directions of the two segments, and w runs from the start of the second
        // to the start of the first. The nearest points are start1 + s·u and start2 + t·v, with s
        // and t in [0, 1].
        double ux = x2 - x1;
        double uy = y2 - y1;
        double uz = z2 - z1;
        double vx = x4 - x3;
        double vy = y4 - y3;
        double vz = z4 - z3;
        double wx = x1 - x3;
        double wy = y1 - y3;
        double wz = z1 - z3;
        double uu = ux * ux + uy * uy + uz * uz;
        double uv = ux * vx + uy * vy + uz * vz;
        double vv = vx * vx + vy * vy + vz * vz;
        double uw = ux * wx + uy * wy + uz * wz;
        double vw = vx * wx + vy * wy + vz * wz;
        // denominator is |u|²|v|² − (u·v)², which is zero when the segments are parallel or one
        // has zero length. s and t are kept as numerator and denominator so clamping can happen
        // before any division.
        double denominator = uu * vv - uv * uv;
        double sDenominator = denominator;
        double tDenominator = denominator;
        double sNumerator;
        double tNumerator;
        // Parallel segments have no single nearest pair, so s is fixed at 0 (the first segment's
        // start) and t comes from projecting that start onto the second segment.
        if (MathUtil.IsZero(denominator))
        {
            sNumerator = 0d;
            sDenominator = 1d;
            tNumerator = vw;
            tDenominator = vv;
        }
        else
        {
            // Otherwise these are the unclamped parameters of the nearest points of the two
            // infinite lines, each still to be divided by denominator.
            sNumerator = uv * vw - vv * uw;
            tNumerator = uu * vw - uv * uw;
            // An s below 0 or above 1 is clamped to the nearer end of the first segment, and t is
            // recomputed by projecting that end onto the second segment: vw for the start, vw + uv
            // for the end.
            if (sNumerator < 0d)
            {
                sNumerator = 0d;
                tNumerator = vw;
                tDenominator = vv;
            }
            else if (sNumerator > sDenominator)
            {
                sNumerator = sDenominator;
                tNumerator = vw + uv;
                tDenominator = vv;
            }
        }
        // If t then falls outside [0, 1], it is clamped to an end of the second segment, and s is
        // recomputed by projecting that end onto the first segment's line and clamping it to [0,
        // |u|²].
        if (tNumerator < 0d)
        {
            tNumerator = 0d;
            if (-uw < 0d)
            {
                sNumerator = 0d;
            }
            else if (-uw > uu)
            {
                sNumerator = sDenominator;
            }
            else
            {
                sNumerator = -uw;
                sDenominator = uu;
            }
        }
        else if (tNumerator > tDenominator)
        {
            tNumerator = tDenominator;
            // Same as the branch above but for the second segment's far end, whose projection onto
            // the first line adds uv.
            if (-uw + uv < 0d)
            {
                sNumerator = 0d;
            }
            else if (-uw + uv > uu)
            {
                sNumerator = sDenominator;
            }
            else
            {
                sNumerator = -uw + uv;
                sDenominator = uu;
            }
        }
        // Near-zero numerators are taken as exactly 0, so a zero denominator, such as vv for a
        // zero-length second segment, is never divided by in that case.
        double s = MathUtil.IsZero(sNumerator) ? 0d : sNumerator / sDenominator;
        double t = MathUtil.IsZero(tNumerator) ? 0d : tNumerator / tDenominator;
        // d is the vector between the two nearest points. Example: (0, 0, 0)–(2, 0, 0) and (1, 1,
        // 0)–(1, 3, 0) give uu = vv = 4, uv = 0 and uw = vw = −2. t clamps from −8/16 to 0, s
        // becomes 2/4 = 0.5, d = (0, −1, 0), and the result is 1.
        double dx = wx + s * ux - t * vx;
        double dy = wy + s * uy - t * vy;
        double dz = wz + s * uz - t * vz;
        return dx * dx + dy * dy + dz * dz;
    }

    /// <summary>
    /// 两条线段间最短距离的平方。
    /// </summary>
    public static double SquaredDistanceBetweenSegmentVectors(in Point3 a, in Point3 b, in Point3 c, in Point3 d)
    {
        // Unpacks the four points as two segments, a–b and c–d.
        return SquaredDistanceBetweenSegments(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, d.X, d.Y, d.Z);
    }

    /// <summary>
    /// 两条线段间最短距离的平方。
    /// </summary>
    public static double SquaredDistanceBetweenSegmentPairs(in Box32 first, in Box32 second)
    {
        return SquaredDistanceBetweenSegments(first.Start.X, first.Start.Y, first.Start.Z, first.End.X, first.End.Y, first.End.Z, second.Start.X, second.Start.Y, second.Start.Z, second.End.X, second.End.Y, second.End.Z);
    }

    /// <summary>
    /// 点到线段的距离。
    /// </summary>
    public static double DistanceToSegment(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2)
    {
        // Square root of the clamped squared distance from SquaredDistanceToSegment.
        return Math.Sqrt(SquaredDistanceToSegment(px, py, pz, x1, y1, z1, x2, y2, z2));
    }

    /// <summary>
    /// 点到线段的距离。
    /// </summary>
    public static double DistanceToSegmentPoints(double px, double py, double pz, in Point3 start, in Point3 end)
    {
        return DistanceToSegment(px, py, pz, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段的距离。
    /// </summary>
    public static double DistanceToSegmentVectors(in Point3 point, in Point3 start, in Point3 end)
    {
        return DistanceToSegment(point.X, point.Y, point.Z, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段的距离。
    /// </summary>
    public static double DistanceToSegmentPair(double px, double py, double pz, in Box32 segment)
    {
        return DistanceToSegment(px, py, pz, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到线段的距离。
    /// </summary>
    public static double DistanceToSegmentFromPoint(in Point3 point, in Box32 segment)
    {
        return DistanceToSegment(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到直线的距离。
    /// </summary>
    public static double DistanceToLine(double px, double py, double pz, double x1, double y1, double z1, double x2, double y2, double z2)
    {
        // Square root of SquaredDistanceToLine, so this measures to the infinite line, not the
        // segment.
        return Math.Sqrt(SquaredDistanceToLine(px, py, pz, x1, y1, z1, x2, y2, z2));
    }

    /// <summary>
    /// 点到直线的距离。
    /// </summary>
    public static double DistanceToLinePoints(double px, double py, double pz, in Point3 start, in Point3 end)
    {
        return DistanceToLine(px, py, pz, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到直线的距离。
    /// </summary>
    public static double DistanceToLineVectors(in Point3 point, in Point3 start, in Point3 end)
    {
        return DistanceToLine(point.X, point.Y, point.Z, start.X, start.Y, start.Z, end.X, end.Y, end.Z);
    }

    /// <summary>
    /// 点到线段所在直线的距离。
    /// </summary>
    public static double DistanceToLinePair(double px, double py, double pz, in Box32 segment)
    {
        return DistanceToLine(px, py, pz, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到线段所在直线的距离。
    /// </summary>
    public static double DistanceToLineFromPoint(in Point3 point, in Box32 segment)
    {
        return DistanceToLine(point.X, point.Y, point.Z, segment.Start.X, segment.Start.Y, segment.Start.Z, segment.End.X, segment.End.Y, segment.End.Z);
    }

    /// <summary>
    /// 点到射线的距离。
    /// </summary>
    public static double DistanceToRay(double px, double py, double pz, in Pose ray)
    {
        // Square root of SquaredDistanceToRay.
        return Math.Sqrt(SquaredDistanceToRay(px, py, pz, in ray));
    }

    /// <summary>
    /// 点到射线的距离。
    /// </summary>
    public static double DistanceToRayFromPoint(in Point3 point, in Pose ray)
    {
        return DistanceToRay(point.X, point.Y, point.Z, in ray);
    }

    /// <summary>
    /// 点到平面的距离。
    /// </summary>
    public static double AbsolutePlaneDistance(double px, double py, double pz, in Plane plane)
    {
        // The same signed value as PlaneDistanceCoords, taken as an absolute value instead of
        // squared.
        return Math.Abs(plane.Normal.X * px + plane.Normal.Y * py + plane.Normal.Z * pz - plane.Distance);
    }

    /// <summary>
    /// 点到平面的距离。
    /// </summary>
    public static double AbsolutePlaneDistanceOf(in Point3 point, in Plane plane)
    {
        return AbsolutePlaneDistance(point.X, point.Y, point.Z, in plane);
    }

    /// <summary>
    /// 两条线段间最短距离。
    /// </summary>
    public static double DistanceBetweenSegments(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
    {
        // Square root of SquaredDistanceBetweenSegments.
        return Math.Sqrt(SquaredDistanceBetweenSegments(x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4));
    }

    /// <summary>
    /// 两条线段间最短距离。
    /// </summary>
    public static double DistanceBetweenSegmentVectors(in Point3 a, in Point3 b, in Point3 c, in Point3 d)
    {
        return DistanceBetweenSegments(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, d.X, d.Y, d.Z);
    }

    /// <summary>
    /// 两条线段间最短距离。
    /// </summary>
    public static double DistanceBetweenSegmentPairs(in Box32 first, in Box32 second)
    {
        return DistanceBetweenSegments(first.Start.X, first.Start.Y, first.Start.Z, first.End.X, first.End.Y, first.End.Z, second.Start.X, second.Start.Y, second.Start.Z, second.End.X, second.End.Y, second.End.Z);
    }

    /// <summary>
    /// 点相对三角形的方向（按四面体有向体积）。
    /// </summary>
    public static Orientation TetrahedronOrientation(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double px, double py, double pz)
    {
        // Vectors run from the query point to each vertex. The determinant of these three vectors
        // is six times the signed volume of the tetrahedron they span.
        double dx1 = x1 - px;
        double dx2 = x2 - px;
        double dx3 = x3 - px;
        double dy1 = y1 - py;
        double dy2 = y2 - py;
        double dy3 = y3 - py;
        double dz1 = z1 - pz;
        double dz2 = z2 - pz;
        double dz3 = z3 - pz;
        double determinant = dx1 * (dy2 * dz3 - dz2 * dy3) + dx2 * (dy3 * dz1 - dz3 * dy1) + dx3 * (dy1 * dz2 - dz1 * dy2);
        // The side is decided with exact comparisons, so only a determinant of exactly zero gives
        // On. Example: triangle (1, 0, 0), (0, 1, 0), (0, 0, 0) with point (0, 0, 1) gives
        // determinant −1, so Left; the point (0, 0, −1) gives +1, so Right.
        if (determinant < 0d)
        {
            return Orientation.Left;
        }
        if (determinant > 0d)
        {
            return Orientation.Right;
        }
        return Orientation.On;
    }

    /// <summary>
    /// 点相对三角形的方向。
    /// </summary>
    public static Orientation TetrahedronOrientationPoint(in Point3 a, in Point3 b, in Point3 c, double px, double py, double pz)
    {
        return TetrahedronOrientation(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, px, py, pz);
    }

    /// <summary>
    /// 点相对三角形的方向。
    /// </summary>
    public static Orientation TetrahedronOrientationVectors(in Point3 a, in Point3 b, in Point3 c, in Point3 point)
    {
        return TetrahedronOrientation(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 点相对三角形的方向。
    /// </summary>
    public static Orientation TetrahedronOrientationTriangle(in Triangle2 triangle, in Point3 point)
    {
        // The triangle's vertices are passed in A, B, C order; swapping two of them flips Left and
        // Right.
        return TetrahedronOrientationVectors(in triangle.A, in triangle.B, in triangle.C, in point);
    }

    /// <summary>
    /// 点在平面的哪一侧。
    /// </summary>
    public static Orientation PlaneSideCoords(in Plane plane, double px, double py, double pz)
    {
        Point3 point = new Point3(px, py, pz);
        // Wraps the coordinates in a Point3 for PlaneSideOfPoint.
        return PlaneSideOfPoint(in plane, in point);
    }

    /// <summary>
    /// 点在平面的哪一侧。
    /// </summary>
    public static Orientation PlaneSideOfPoint(in Plane plane, in Point3 point)
    {
        // Normal · p − Distance is positive on the side the normal points to, and that side maps
        // to Left. This is the opposite sign convention from TetrahedronOrientation, where a
        // negative determinant means Left.
        double value = Point3.Dot(in plane.Normal, in point) - plane.Distance;
        if (value > 0d)
        {
            return Orientation.Left;
        }
        if (value < 0d)
        {
            return Orientation.Right;
        }
        // Only an exact zero gives On; PlaneSideOfVector is the tolerant version.
        return Orientation.On;
    }

    /// <summary>
    /// 点相对三角形的方向（带容差）。
    /// </summary>
    public static Orientation TetrahedronSideAlt(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double px, double py, double pz)
    {
        double dx1 = x1 - px;
        double dx2 = x2 - px;
        double dx3 = x3 - px;
        double dy1 = y1 - py;
        double dy2 = y2 - py;
        double dy3 = y3 - py;
        double dz1 = z1 - pz;
        double dz2 = z2 - pz;
        double dz3 = z3 - pz;
        double determinant = dx1 * (dy2 * dz3 - dz2 * dy3) + dx2 * (dy3 * dz1 - dz3 * dy1) + dx3 * (dy1 * dz2 - dz1 * dy2);
        // Same determinant as TetrahedronOrientation, but a value MathUtil.IsZero treats as zero
        // gives On before the sign is checked, so nearly coplanar points count as on the plane.
        if (MathUtil.IsZero(determinant))
        {
            return Orientation.On;
        }
        if (determinant < 0d)
        {
            return Orientation.Left;
        }
        return Orientation.Right;
    }

    /// <summary>
    /// 点相对三角形的方向（带容差）。
    /// </summary>
    public static Orientation TetrahedronSideOfPoint(in Point3 a, in Point3 b, in Point3 c, double px, double py, double pz)
    {
        return TetrahedronSideAlt(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, px, py, pz);
    }

    /// <summary>
    /// 点相对三角形的方向（带容差）。
    /// </summary>
    public static Orientation TetrahedronSideVectors(in Point3 a, in Point3 b, in Point3 c, in Point3 point)
    {
        return TetrahedronSideAlt(a.X, a.Y, a.Z, b.X, b.Y, b.Z, c.X, c.Y, c.Z, point.X, point.Y, point.Z);
    }

    /// <summary>
    /// 点相对三角形的方向（带容差）。
    /// </summary>
    public static Orientation TetrahedronSideTriangle(in Triangle2 triangle, in Point3 point)
    {
        // Forwards the triangle's vertices in A, B, C order, as TetrahedronOrientationTriangle
        // does.
        return TetrahedronSideVectors(in triangle.A, in triangle.B, in triangle.C, in point);
    }

    /// <summary>
    /// 点在平面的哪一侧（带容差）。
    /// </summary>
    public static Orientation PlaneSideOfCoords(in Plane plane, double px, double py, double pz)
    {
        Point3 point = new Point3(px, py, pz);
        // Wraps the coordinates in a Point3 for PlaneSideOfVector.
        return PlaneSideOfVector(in plane, in point);
    }

    /// <summary>
    /// 点在平面的哪一侧（带容差）。
    /// </summary>
    public static Orientation PlaneSideOfVector(in Plane plane, in Point3 point)
    {
        double value = Point3.Dot(in plane.Normal, in point) - plane.Distance;
        // Tolerant counterpart of PlaneSideOfPoint: near-zero values give On, and the Left and
        // Right mapping is the same.
        if (MathUtil.IsZero(value))
        {
            return Orientation.On;
        }
        if (value > 0d)
        {
            return Orientation.Left;
        }
        return Orientation.Right;
    }
}
