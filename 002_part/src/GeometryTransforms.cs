/*
 * Builds new transformed copies of shapes (points, segments, bounds, rectangles, triangles, quads,
 * circles, arcs and point sequences) rather than changing the ones passed in. Each family of
 * operations is built on one per-point function, and most shape overloads apply it to every
 * defining point and rebuild the shape. The families are offset, centre-on-a-target, mirror
 * through a line, factor-weighted mirror, rotate by whole degrees, turn by a Direction2D, and
 * uniform and per-axis scaling. Rectangles are first turned into Quads by
 * GeometryHelpers.SegmentToQuad for the mirror, rotate and turn families, so those overloads
 * return Quads. Circles and arcs keep their radius except when scaled, and rotated arcs shift
 * their start and end angles by the same amount. Sequence overloads come in pairs: one returns a
 * new PointList, the other appends to a list the caller supplies.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>
/// Holds no state; apart from the *Into overloads, which append to the list they are given, every
/// method only computes and returns a new value.
/// </summary>
public static class GeometryTransforms
{
    public static Point OffsetPoint(in Point point, double dx, double dy)
    {
        return new Point(point.X + dx, point.Y + dy);
    }

    /// <summary>
    /// Both endpoints move by the same amount, so the segment keeps its length and direction.
    /// </summary>
    public static Segment OffsetBox(in Segment segment, double dx, double dy)
    {
        return new Segment(segment.X1 + dx, segment.Y1 + dy, segment.X2 + dx, segment.Y2 + dy);
    }

    /// <summary>
    /// Only the location moves; width and height pass through unchanged.
    /// </summary>
    public static Bounds2D OffsetFrame(in Bounds2D bounds, double dx, double dy)
    {
        return new Bounds2D(bounds.X + dx, bounds.Y + dy, bounds.Width, bounds.Height);
    }

    /// <summary>
    /// Takes a Rectangle despite the name: its Min and Max corners are offset separately and a new
    /// Rectangle is built from them, so the size stays the same.
    /// </summary>
    public static Rectangle OffsetSegment(in Rectangle rectangle, double dx, double dy)
    {
        Point p1 = OffsetPoint(in rectangle.Min, dx, dy);
        Point p2 = OffsetPoint(in rectangle.Max, dx, dy);
        return new Rectangle(in p1, in p2);
    }

    public static Triangle OffsetTriangle(in Triangle triangle, double dx, double dy)
    {
        Point p1 = OffsetPoint(in triangle.A, dx, dy);
        Point p2 = OffsetPoint(in triangle.B, dx, dy);
        Point p3 = OffsetPoint(in triangle.C, dx, dy);
        return new Triangle(in p1, in p2, in p3);
    }

    public static Quad OffsetQuad(in Quad quad, double dx, double dy)
    {
        Point p1 = OffsetPoint(in quad.A, dx, dy);
        Point p2 = OffsetPoint(in quad.B, dx, dy);
        Point p3 = OffsetPoint(in quad.C, dx, dy);
        Point p4 = OffsetPoint(in quad.D, dx, dy);
        return new Quad(in p1, in p2, in p3, in p4);
    }

    /// <summary>
    /// The centre moves and the radius is copied unchanged.
    /// </summary>
    public static Circle OffsetCircle(in Circle circle, double dx, double dy)
    {
        return new Circle(circle.CenterX + dx, circle.CenterY + dy, circle.Radius);
    }

    /// <summary>
    /// The start and end angles are kept because a shift does not turn the arc.
    /// </summary>
    public static Arc2D OffsetSector(in Arc2D arc, double dx, double dy)
    {
        Point center = OffsetPoint(in arc.Center, dx, dy);
        return new Arc2D(in center, arc.Radius, arc.StartAngle, arc.EndAngle);
    }

    /// <summary>
    /// Builds a fresh PointList with one shifted point per input, in input order; an empty sequence
    /// gives an empty list.
    /// </summary>
    public static PointList OffsetPoints(IEnumerable<Point> points, double dx, double dy)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(OffsetPoint(in item, dx, dy));
        }
        return result;
    }

    /// <summary>
    /// Appends to target without clearing it, so any entries already there stay in front of the new
    /// ones; the sequence is walked once.
    /// </summary>
    public static void OffsetPointsInto(IEnumerable<Point> points, double dx, double dy, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(OffsetPoint(in item, dx, dy));
        }
    }

    /// <summary>
    /// Shifts the segment so its midpoint lands on (x, y). Example: (0,0)-(4,2) has midpoint (2,1);
    /// centring on (10,10) gives an offset of (8,9) and the result (8,9)-(12,11).
    /// </summary>
    public static Segment CenterBox(in Segment segment, double x, double y)
    {
        double centerX = (segment.X1 + segment.X2) / 2.0;
        double centerY = (segment.Y1 + segment.Y2) / 2.0;
        return OffsetBox(in segment, x - centerX, y - centerY);
    }

    /// <summary>
    /// Uses the Rectangle's own Center property to get the offset, then delegates to OffsetSegment,
    /// so the size is kept.
    /// </summary>
    public static Rectangle CenterSegment(in Rectangle rectangle, double x, double y)
    {
        Point center = rectangle.Center;
        return OffsetSegment(in rectangle, x - center.X, y - center.Y);
    }

    /// <summary>
    /// The triangle's Centroid is the point moved onto (x, y); all three vertices get the same
    /// offset.
    /// </summary>
    public static Triangle CenterTriangle(in Triangle triangle, double x, double y)
    {
        Point centroid = triangle.Centroid;
        return OffsetTriangle(in triangle, x - centroid.X, y - centroid.Y);
    }

    /// <summary>
    /// The reference point comes from GeometryHelpers.QuadCentroidOfQuad, and all four corners get
    /// the offset that carries it to (x, y).
    /// </summary>
    public static Quad CenterQuad(in Quad quad, double x, double y)
    {
        Point center = GeometryHelpers.QuadCentroidOfQuad(in quad);
        return OffsetQuad(in quad, x - center.X, y - center.Y);
    }

    /// <summary>
    /// Unlike the Center* methods, this places the centre directly at (x, y) instead of computing
    /// an offset; the radius is kept.
    /// </summary>
    public static Circle MoveCircle(in Circle circle, double x, double y)
    {
        return new Circle(x, y, circle.Radius);
    }

    /// <summary>
    /// Puts the arc's centre at (x, y) through the coordinate constructor; radius and angles are
    /// copied unchanged.
    /// </summary>
    public static Arc2D MoveSector(in Arc2D arc, double x, double y)
    {
        return new Arc2D(x, y, arc.Radius, arc.StartAngle, arc.EndAngle);
    }

    /// <summary>
    /// The reference point is GeometryHelpers.PolygonCentroid over the whole list. Every point then
    /// gets the same offset and is written into a new Polygon, which OffsetPointsInto accepts as
    /// its PointList target. Taking an IList lets the points be walked twice, once for the centroid
    /// and once for the shift.
    /// </summary>
    public static Polygon CenterPointList(IList<Point> points, double x, double y)
    {
        Point center = GeometryHelpers.PolygonCentroid(points);
        Polygon polygon = new Polygon();
        OffsetPointsInto(points, x - center.X, y - center.Y, polygon);
        return polygon;
    }

    /// <summary>
    /// Mirrors (x, y) through the point p that GeometryHelpers.ProjectOntoLine returns for the line
    /// from (minX, minY) to (maxX, maxY): x + 2(px − x) equals 2px − x. Example: (1,3) with p =
    /// (1,0) becomes (1,−3).
    /// </summary>
    public static Point ScaleBox(double x, double y, double minX, double minY, double maxX, double maxY)
    {
        Point projected = GeometryHelpers.ProjectOntoLine(minX, minY, maxX, maxY, x, y);
        return new Point(x + 2.0 * (projected.X - x), y + 2.0 * (projected.Y - y));
    }

    /// <summary>
    /// The same mirror as ScaleBox, with the line taken from the extent's X1,Y1 to X2,Y2 endpoints.
    /// </summary>
    public static Point CenterOfBox(double x, double y, in Segment extent)
    {
        return ScaleBox(x, y, extent.X1, extent.Y1, extent.X2, extent.Y2);
    }

    /// <summary>
    /// Point form of CenterOfBox, using the same extent-defined line.
    /// </summary>
    public static Point RelativePoint(in Point point, in Segment extent)
    {
        return ScaleBox(point.X, point.Y, extent.X1, extent.Y1, extent.X2, extent.Y2);
    }

    /// <summary>
    /// Each endpoint is mirrored on its own, and a new segment is built from the two results.
    /// </summary>
    public static Segment ClipBox(in Segment segment, in Segment extent)
    {
        Point start = CenterOfBox(segment.X1, segment.Y1, in extent);
        Point end = CenterOfBox(segment.X2, segment.Y2, in extent);
        return new Segment(in start, in end);
    }

    /// <summary>
    /// Goes through the Segment form from GeometryHelpers.BoundsToRect so the corners are mirrored,
    /// not location plus size, and then turns the result back into bounds with RectToBounds.
    /// </summary>
    public static Bounds2D ClipFrame(in Bounds2D bounds, in Segment extent)
    {
        Segment segment = GeometryHelpers.BoundsToRect(in bounds);
        Segment extent2 = ClipBox(in segment, in extent);
        return GeometryHelpers.RectToBounds(in extent2);
    }

    /// <summary>
    /// Returns a Quad because all four corners from SegmentToQuad are mapped one by one and need
    /// not stay axis-aligned afterwards.
    /// </summary>
    public static Quad ClipSegment(in Rectangle rectangle, in Segment extent)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return ClipQuad(in poly, in extent);
    }

    /// <summary>
    /// Each vertex is mirrored through the extent's line, and the A, B, C order is kept.
    /// </summary>
    public static Triangle ClipTriangle(in Triangle triangle, in Segment extent)
    {
        Point p1 = RelativePoint(in triangle.A, in extent);
        Point p2 = RelativePoint(in triangle.B, in extent);
        Point p3 = RelativePoint(in triangle.C, in extent);
        return new Triangle(in p1, in p2, in p3);
    }

    /// <summary>
    /// Same per-corner mirror as ClipTriangle, keeping the A to D order.
    /// </summary>
    public static Quad ClipQuad(in Quad quad, in Segment extent)
    {
        Point p1 = RelativePoint(in quad.A, in extent);
        Point p2 = RelativePoint(in quad.B, in extent);
        Point p3 = RelativePoint(in quad.C, in extent);
        Point p4 = RelativePoint(in quad.D, in extent);
        return new Quad(in p1, in p2, in p3, in p4);
    }

    /// <summary>
    /// Only the centre is mirrored; the radius is copied, since a mirror does not change size.
    /// </summary>
    public static Circle ClipCircle(in Circle circle, in Segment extent)
    {
        Point center = CenterOfBox(circle.CenterX, circle.CenterY, in extent);
        return new Circle(in center, circle.Radius);
    }

    /// <summary>
    /// New list with one mirrored point per input, in input order.
    /// </summary>
    public static PointList ClipPoints(IEnumerable<Point> points, in Segment extent)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(RelativePoint(in item, in extent));
        }
        return result;
    }

    /// <summary>
    /// Appends the mirrored points to target and keeps what it already held.
    /// </summary>
    public static void ClipPointsInto(IEnumerable<Point> points, in Segment extent, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(RelativePoint(in item, in extent));
        }
    }

    /// <summary>
    /// Weighted version of ScaleBox: the step toward p is multiplied by factor = 2·scale. A scale
    /// of 0 leaves the point where it is, 0.5 lands it on p, and 1 gives the full mirror. Example:
    /// (1,3) with p = (1,0) and scale 0.25 has factor 0.5, so y = 3 + 0.5·(0 − 3) = 1.5, giving
    /// (1,1.5).
    /// </summary>
    public static Point ScaleFromPoint(double x, double y, double minX, double minY, double maxX, double maxY, double scale)
    {
        Point projected = GeometryHelpers.ProjectOntoLine(minX, minY, maxX, maxY, x, y);
        double factor = 2.0 * scale;
        return new Point(x + factor * (projected.X - x), y + factor * (projected.Y - y));
    }

    /// <summary>
    /// Coordinate form that reads the line from the extent's endpoints.
    /// </summary>
    public static Point ScaleAroundBox(double x, double y, in Segment extent, double scale)
    {
        return ScaleFromPoint(x, y, extent.X1, extent.Y1, extent.X2, extent.Y2, scale);
    }

    public static Point ScalePointInBox(in Point point, in Segment extent, double scale)
    {
        return ScaleFromPoint(point.X, point.Y, extent.X1, extent.Y1, extent.X2, extent.Y2, scale);
    }

    /// <summary>
    /// Both endpoints are moved with the same factor, each one on its own.
    /// </summary>
    public static Segment ScaleBoxBetween(in Segment segment, in Segment extent, double scale)
    {
        Point start = ScaleAroundBox(segment.X1, segment.Y1, in extent, scale);
        Point end = ScaleAroundBox(segment.X2, segment.Y2, in extent, scale);
        return new Segment(in start, in end);
    }

    /// <summary>
    /// Bounds are turned into a Segment, its corners moved, and the result turned back, as in
    /// ClipFrame.
    /// </summary>
    public static Bounds2D ScaleFrame(in Bounds2D bounds, in Segment extent, double scale)
    {
        Segment segment = GeometryHelpers.BoundsToRect(in bounds);
        Segment extent2 = ScaleBoxBetween(in segment, in extent, scale);
        return GeometryHelpers.RectToBounds(in extent2);
    }

    /// <summary>
    /// Rectangle to Quad through SegmentToQuad, then every corner is moved by ScaleQuad.
    /// </summary>
    public static Quad ScaleSegment(in Rectangle rectangle, in Segment extent, double scale)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return ScaleQuad(in poly, in extent, scale);
    }

    public static Triangle ScaleTriangle(in Triangle triangle, in Segment extent, double scale)
    {
        Point p1 = ScalePointInBox(in triangle.A, in extent, scale);
        Point p2 = ScalePointInBox(in triangle.B, in extent, scale);
        Point p3 = ScalePointInBox(in triangle.C, in extent, scale);
        return new Triangle(in p1, in p2, in p3);
    }

    public static Quad ScaleQuad(in Quad quad, in Segment extent, double scale)
    {
        Point p1 = ScalePointInBox(in quad.A, in extent, scale);
        Point p2 = ScalePointInBox(in quad.B, in extent, scale);
        Point p3 = ScalePointInBox(in quad.C, in extent, scale);
        Point p4 = ScalePointInBox(in quad.D, in extent, scale);
        return new Quad(in p1, in p2, in p3, in p4);
    }

    /// <summary>
    /// The circle is first sampled into points by GeometryHelpers.CircleToPoints with parts samples
    /// (default 5). Each sample then gets the same factor-weighted mirror as ScalePointInBox, and
    /// the result is returned as a Polygon of those points, not as a Circle.
    /// </summary>
    public static Polygon ApproximateCircle(in Circle circle, in Segment extent, double scale, int parts = 5)
    {
        Polygon polygon = new Polygon();
        ScalePointsInto(GeometryHelpers.CircleToPoints(in circle, parts), in extent, scale, polygon);
        return polygon;
    }

    /// <summary>
    /// Same as ApproximateCircle, but the arc is sampled with ArcToPoints and the points go into a
    /// Polyline.
    /// </summary>
    public static Polyline ApproximateSector(in Arc2D arc, in Segment extent, double scale, int parts = 5)
    {
        Polyline polyline = new Polyline();
        ScalePointsInto(GeometryHelpers.ArcToPoints(in arc, parts), in extent, scale, polyline);
        return polyline;
    }

    /// <summary>
    /// New list holding each point moved with the factor-weighted mirror, in input order.
    /// </summary>
    public static PointList ScalePoints(IEnumerable<Point> points, in Segment extent, double scale)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(ScalePointInBox(in item, in extent, scale));
        }
        return result;
    }

    /// <summary>
    /// Appends to target and does not clear it.
    /// </summary>
    public static void ScalePointsInto(IEnumerable<Point> points, in Segment extent, double scale, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(ScalePointInBox(in item, in extent, scale));
        }
    }

    /// <summary>
    /// Rotates (x, y) about the origin by a whole number of degrees.
    /// </summary>
    public static Point RotatePointValues(double x, double y, int degrees)
    {
        // C# % keeps the sign of the dividend, so −450 % 360 is −90, and the loop then adds 360
        // once to reach 270. The remainder is always above −360, so the loop runs at most once and
        // the value passed to Angles.Sin and Angles.Cos lies in 0..359.
        degrees %= 360;
        while (degrees < 0)
        {
            degrees += 360;
        }
        double sin = Angles.Sin(degrees);
        double cos = Angles.Cos(degrees);
        // x' = x·cos − y·sin and y' = x·sin + y·cos. With a sine of 1 and a cosine of 0, (1,0)
        // becomes (0,1) and (0,1) becomes (−1,0).
        return new Point(x * cos - y * sin, y * cos + x * sin);
    }

    public static Point RotatePoint(in Point point, int degrees)
    {
        return RotatePointValues(point.X, point.Y, degrees);
    }

    /// <summary>
    /// Both endpoints turn about the origin, not about the segment's midpoint.
    /// </summary>
    public static Segment RotateBox(in Segment segment, int degrees)
    {
        return new Segment
        {
            Start = RotatePointValues(segment.X1, segment.Y1, degrees),
            End = RotatePointValues(segment.X2, segment.Y2, degrees)
        };
    }

    /// <summary>
    /// The location is rotated as a point and the size as a vector from the origin, so width and
    /// height can swap or turn negative. Example: with a sine of 1 and a cosine of 0, a size of
    /// (0,2) becomes (−2,0).
    /// </summary>
    public static Bounds2D RotateFrame(in Bounds2D bounds, int degrees)
    {
        return new Bounds2D
        {
            Location = RotatePointValues(bounds.X, bounds.Y, degrees),
            Size = RotatePointValues(bounds.Width, bounds.Height, degrees)
        };
    }

    /// <summary>
    /// Returns a Quad because the rotated corners of the rectangle are kept one by one.
    /// </summary>
    public static Quad RotateSegment(in Rectangle rectangle, int degrees)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return RotateQuad(in poly, degrees);
    }

    public static Triangle RotateTriangle(in Triangle triangle, int degrees)
    {
        return new Triangle
        {
            A = RotatePoint(in triangle.A, degrees),
            B = RotatePoint(in triangle.B, degrees),
            C = RotatePoint(in triangle.C, degrees)
        };
    }

    public static Quad RotateQuad(in Quad quad, int degrees)
    {
        return new Quad
        {
            A = RotatePoint(in quad.A, degrees),
            B = RotatePoint(in quad.B, degrees),
            C = RotatePoint(in quad.C, degrees),
            D = RotatePoint(in quad.D, degrees)
        };
    }

    /// <summary>
    /// Only the centre is rotated about the origin; the radius is kept.
    /// </summary>
    public static Circle RotateCircle(in Circle circle, int degrees)
    {
        Point center = RotatePointValues(circle.CenterX, circle.CenterY, degrees);
        return new Circle(in center, circle.Radius);
    }

    /// <summary>
    /// The centre rotates like a point, and both angles get the same turn added.
    /// </summary>
    public static Arc2D RotateSector(in Arc2D arc, int degrees)
    {
        Point center = RotatePointValues(arc.Center.X, arc.Center.Y, degrees);
        // Angles.FromDegrees receives the raw degrees, not the 0..359 value computed inside
        // RotatePointValues, and .Normalized is applied to each sum.
        return new Arc2D(in center, arc.Radius, (arc.StartAngle + Angles.FromDegrees(degrees)).Normalized, (arc.EndAngle + Angles.FromDegrees(degrees)).Normalized);
    }

    /// <summary>
    /// One rotated point per input, in input order, in a new list.
    /// </summary>
    public static PointList RotatePoints(IEnumerable<Point> points, int degrees)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(RotatePoint(in item, degrees));
        }
        return result;
    }

    /// <summary>
    /// Appends to target without clearing it.
    /// </summary>
    public static void RotatePointsInto(IEnumerable<Point> points, int degrees, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(RotatePoint(in item, degrees));
        }
    }

    /// <summary>
    /// Moves the centre to the origin, rotates, then moves back. Example: (2,1) about (1,1) with a
    /// sine of 1 and a cosine of 0 gives the relative point (1,0), which rotates to (0,1) and ends
    /// at (1,2).
    /// </summary>
    public static Point RotatePointAroundCoords(double x, double y, int degrees, double cx, double cy)
    {
        Point rotated = RotatePointValues(x - cx, y - cy, degrees);
        return new Point(rotated.X + cx, rotated.Y + cy);
    }

    public static Point RotatePointAroundPoint(in Point point, int degrees, in Point center)
    {
        return RotatePointAroundCoords(point.X, point.Y, degrees, center.X, center.Y);
    }

    public static Segment RotateBoxAround(in Segment segment, int degrees, in Point center)
    {
        return new Segment
        {
            Start = RotatePointAroundCoords(segment.X1, segment.Y1, degrees, center.X, center.Y),
            End = RotatePointAroundCoords(segment.X2, segment.Y2, degrees, center.X, center.Y)
        };
    }

    /// <summary>
    /// The location turns about center, but the size is rotated without the centre shift, because
    /// it is treated as a vector and not as a position.
    /// </summary>
    public static Bounds2D RotateFrameAround(in Bounds2D bounds, int degrees, in Point center)
    {
        return new Bounds2D
        {
            Location = RotatePointAroundCoords(bounds.X, bounds.Y, degrees, center.X, center.Y),
            Size = RotatePointValues(bounds.Width, bounds.Height, degrees)
        };
    }

    /// <summary>
    /// Rectangle to Quad, then each corner turns about center.
    /// </summary>
    public static Quad RotateSegmentAround(in Rectangle rectangle, int degrees, in Point center)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return RotateQuadAround(in poly, degrees, in center);
    }

    public static Triangle RotateTriangleAround(in Triangle triangle, int degrees, in Point center)
    {
        return new Triangle
        {
            A = RotatePointAroundPoint(in triangle.A, degrees, in center),
            B = RotatePointAroundPoint(in triangle.B, degrees, in center),
            C = RotatePointAroundPoint(in triangle.C, degrees, in center)
        };
    }

    public static Quad RotateQuadAround(in Quad quad, int degrees, in Point center)
    {
        return new Quad
        {
            A = RotatePointAroundPoint(in quad.A, degrees, in center),
            B = RotatePointAroundPoint(in quad.B, degrees, in center),
            C = RotatePointAroundPoint(in quad.C, degrees, in center),
            D = RotatePointAroundPoint(in quad.D, degrees, in center)
        };
    }

    /// <summary>
    /// The circle's centre turns about center, and the radius is kept.
    /// </summary>
    public static Circle RotateCircleAround(in Circle circle, int degrees, in Point center)
    {
        Point moved = RotatePointAroundCoords(circle.CenterX, circle.CenterY, degrees, center.X, center.Y);
        return new Circle(in moved, circle.Radius);
    }

    /// <summary>
    /// The centre is rotated about center, and both angles get FromDegrees(degrees) added and are
    /// normalized, as in RotateSector.
    /// </summary>
    public static Arc2D RotateSectorAround(in Arc2D arc, int degrees, in Point center)
    {
        Point moved = RotatePointAroundCoords(arc.Center.X, arc.Center.Y, degrees, center.X, center.Y);
        return new Arc2D(in moved, arc.Radius, (arc.StartAngle + Angles.FromDegrees(degrees)).Normalized, (arc.EndAngle + Angles.FromDegrees(degrees)).Normalized);
    }

    /// <summary>
    /// New list of points rotated about center, in input order.
    /// </summary>
    public static PointList RotatePointsAround(IEnumerable<Point> points, int degrees, in Point center)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(RotatePointAroundPoint(in item, degrees, in center));
        }
        return result;
    }

    /// <summary>
    /// Appends the points rotated about center to target.
    /// </summary>
    public static void RotatePointsAroundInto(IEnumerable<Point> points, int degrees, in Point center, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(RotatePointAroundPoint(in item, degrees, in center));
        }
    }

    /// <summary>
    /// Same rotation formula as RotatePointValues, but the angle comes as a Direction2D that is
    /// normalized first, with its own Sin and Cos used.
    /// </summary>
    public static Point TurnPoint(double x, double y, Direction2D degrees)
    {
        Direction2D normalized = degrees.Normalized;
        double sin = normalized.Sin;
        double cos = normalized.Cos;
        return new Point(x * cos - y * sin, y * cos + x * sin);
    }

    public static Point TurnPointBy(in Point point, Direction2D degrees)
    {
        return TurnPoint(point.X, point.Y, degrees);
    }

    /// <summary>
    /// Both endpoints turn about the origin.
    /// </summary>
    public static Segment TurnBox(in Segment segment, Direction2D degrees)
    {
        return new Segment
        {
            Start = TurnPoint(segment.X1, segment.Y1, degrees),
            End = TurnPoint(segment.X2, segment.Y2, degrees)
        };
    }

    /// <summary>
    /// As in RotateFrame, the size is turned like a vector and can change sign or swap axes.
    /// </summary>
    public static Bounds2D TurnFrame(in Bounds2D bounds, Direction2D degrees)
    {
        return new Bounds2D
        {
            Location = TurnPoint(bounds.X, bounds.Y, degrees),
            Size = TurnPoint(bounds.Width, bounds.Height, degrees)
        };
    }

    /// <summary>
    /// Returns a Quad built from the rectangle's corners, each turned.
    /// </summary>
    public static Quad TurnSegment(in Rectangle rectangle, Direction2D degrees)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return TurnQuad(in poly, degrees);
    }

    public static Triangle TurnTriangle(in Triangle triangle, Direction2D degrees)
    {
        return new Triangle
        {
            A = TurnPointBy(in triangle.A, degrees),
            B = TurnPointBy(in triangle.B, degrees),
            C = TurnPointBy(in triangle.C, degrees)
        };
    }

    public static Quad TurnQuad(in Quad quad, Direction2D degrees)
    {
        return new Quad
        {
            A = TurnPointBy(in quad.A, degrees),
            B = TurnPointBy(in quad.B, degrees),
            C = TurnPointBy(in quad.C, degrees),
            D = TurnPointBy(in quad.D, degrees)
        };
    }

    /// <summary>
    /// Only the centre turns; the radius is kept.
    /// </summary>
    public static Circle TurnCircle(in Circle circle, Direction2D degrees)
    {
        Point center = TurnPoint(circle.CenterX, circle.CenterY, degrees);
        return new Circle(in center, circle.Radius);
    }

    public static Arc2D TurnSector(in Arc2D arc, Direction2D degrees)
    {
        Point center = TurnPoint(arc.Center.X, arc.Center.Y, degrees);
        // The Direction2D is added straight to each angle and each sum is normalized.
        return new Arc2D(in center, arc.Radius, (arc.StartAngle + degrees).Normalized, (arc.EndAngle + degrees).Normalized);
    }

    /// <summary>
    /// New list, one turned point per input.
    /// </summary>
    public static PointList TurnPoints(IEnumerable<Point> points, Direction2D degrees)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(TurnPointBy(in item, degrees));
        }
        return result;
    }

    /// <summary>
    /// Appends to target and keeps its existing entries.
    /// </summary>
    public static void TurnPointsInto(IEnumerable<Point> points, Direction2D degrees, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(TurnPointBy(in item, degrees));
        }
    }

    /// <summary>
    /// Turns (x, y) about (cx, cy) by moving to the origin, turning, then moving back.
    /// </summary>
    public static Point TurnPointAroundCoords(double x, double y, Direction2D degrees, double cx, double cy)
    {
        Point turned = TurnPoint(x - cx, y - cy, degrees);
        return new Point(turned.X + cx, turned.Y + cy);
    }

    public static Point TurnPointAroundPoint(in Point point, Direction2D degrees, in Point center)
    {
        return TurnPointAroundCoords(point.X, point.Y, degrees, center.X, center.Y);
    }

    public static Segment TurnBoxAround(in Segment segment, Direction2D degrees, in Point center)
    {
        return new Segment
        {
            Start = TurnPointAroundCoords(segment.X1, segment.Y1, degrees, center.X, center.Y),
            End = TurnPointAroundCoords(segment.X2, segment.Y2, degrees, center.X, center.Y)
        };
    }

    /// <summary>
    /// The location turns about center, while the size turns about the origin as a vector.
    /// </summary>
    public static Bounds2D TurnFrameAround(in Bounds2D bounds, Direction2D degrees, in Point center)
    {
        return new Bounds2D
        {
            Location = TurnPointAroundCoords(bounds.X, bounds.Y, degrees, center.X, center.Y),
            Size = TurnPoint(bounds.Width, bounds.Height, degrees)
        };
    }

    /// <summary>
    /// Rectangle to Quad, then every corner turns about center.
    /// </summary>
    public static Quad TurnSegmentAround(in Rectangle rectangle, Direction2D degrees, in Point center)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return TurnQuadAround(in poly, degrees, in center);
    }

    public static Triangle TurnTriangleAround(in Triangle triangle, Direction2D degrees, in Point center)
    {
        return new Triangle
        {
            A = TurnPointAroundPoint(in triangle.A, degrees, in center),
            B = TurnPointAroundPoint(in triangle.B, degrees, in center),
            C = TurnPointAroundPoint(in triangle.C, degrees, in center)
        };
    }

    public static Quad TurnQuadAround(in Quad quad, Direction2D degrees, in Point center)
    {
        return new Quad
        {
            A = TurnPointAroundPoint(in quad.A, degrees, in center),
            B = TurnPointAroundPoint(in quad.B, degrees, in center),
            C = TurnPointAroundPoint(in quad.C, degrees, in center),
            D = TurnPointAroundPoint(in quad.D, degrees, in center)
        };
    }

    /// <summary>
    /// The centre turns about center; the radius is kept.
    /// </summary>
    public static Circle TurnCircleAround(in Circle circle, Direction2D degrees, in Point center)
    {
        Point moved = TurnPointAroundCoords(circle.CenterX, circle.CenterY, degrees, center.X, center.Y);
        return new Circle(in moved, circle.Radius);
    }

    /// <summary>
    /// The centre turns about center, and the start and end angles get degrees added and are
    /// normalized.
    /// </summary>
    public static Arc2D TurnSectorAround(in Arc2D arc, Direction2D degrees, in Point center)
    {
        Point moved = TurnPointAroundCoords(arc.Center.X, arc.Center.Y, degrees, center.X, center.Y);
        return new Arc2D(in moved, arc.Radius, (arc.StartAngle + degrees).Normalized, (arc.EndAngle + degrees).Normalized);
    }

    /// <summary>
    /// New list of points turned about center.
    /// </summary>
    public static PointList TurnPointsAround(IEnumerable<Point> points, Direction2D degrees, in Point center)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(TurnPointAroundPoint(in item, degrees, in center));
        }
        return result;
    }

    /// <summary>
    /// Appends the points turned about center to target.
    /// </summary>
    public static void TurnPointsAroundInto(IEnumerable<Point> points, Direction2D degrees, in Point center, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(TurnPointAroundPoint(in item, degrees, in center));
        }
    }

    /// <summary>
    /// Scales about the origin, not about any shape's centre. Example: scale 2 turns (3,−1) into
    /// (6,−2), and a negative scale also flips the point through the origin.
    /// </summary>
    public static Point ScaleVectorValues(double x, double y, double scale)
    {
        return new Point(x * scale, y * scale);
    }

    public static Point ScalePoint(in Point point, double scale)
    {
        return ScaleVectorValues(point.X, point.Y, scale);
    }

    /// <summary>
    /// Shares its name with the mirroring ScaleBox, but the (Segment, double) parameters pick this
    /// overload, which scales both endpoints about the origin.
    /// </summary>
    public static Segment ScaleBox(in Segment segment, double scale)
    {
        return new Segment
        {
            Start = ScaleVectorValues(segment.X1, segment.Y1, scale),
            End = ScaleVectorValues(segment.X2, segment.Y2, scale)
        };
    }

    /// <summary>
    /// Location, width and height are all scaled by the same factor.
    /// </summary>
    public static Bounds2D ScaleFrameBy(in Bounds2D bounds, double scale)
    {
        return new Bounds2D
        {
            Location = ScaleVectorValues(bounds.X, bounds.Y, scale),
            Size = ScaleVectorValues(bounds.Width, bounds.Height, scale)
        };
    }

    /// <summary>
    /// The Min and Max corners are scaled about the origin into a Segment, and
    /// GeometryHelpers.RectToSegment turns that back into a Rectangle.
    /// </summary>
    public static Rectangle ScaleSegmentBy(in Rectangle rectangle, double scale)
    {
        Segment segment = new Segment
        {
            Start = ScaleVectorValues(rectangle.MinX, rectangle.MinY, scale),
            End = ScaleVectorValues(rectangle.MaxX, rectangle.MaxY, scale)
        };
        return GeometryHelpers.RectToSegment(in segment);
    }

    public static Triangle ScaleTriangleBy(in Triangle triangle, double scale)
    {
        return new Triangle
        {
            A = ScalePoint(in triangle.A, scale),
            B = ScalePoint(in triangle.B, scale),
            C = ScalePoint(in triangle.C, scale)
        };
    }

    public static Quad ScaleQuadBy(in Quad quad, double scale)
    {
        return new Quad
        {
            A = ScalePoint(in quad.A, scale),
            B = ScalePoint(in quad.B, scale),
            C = ScalePoint(in quad.C, scale),
            D = ScalePoint(in quad.D, scale)
        };
    }

    /// <summary>
    /// The centre is left where it is and only the radius is scaled; Math.Abs keeps it
    /// non-negative, so radius 3 with scale −2 gives 6.
    /// </summary>
    public static Circle ScaleCircleBy(in Circle circle, double scale)
    {
        return new Circle(circle.CenterX, circle.CenterY, Math.Abs(circle.Radius * scale));
    }

    /// <summary>
    /// The centre and angles are kept, and the radius becomes |radius·scale|.
    /// </summary>
    public static Arc2D ScaleSectorBy(in Arc2D arc, double scale)
    {
        return new Arc2D(in arc.Center, Math.Abs(arc.Radius * scale), arc.StartAngle, arc.EndAngle);
    }

    /// <summary>
    /// Reads X and Y directly and scales each about the origin into a new list.
    /// </summary>
    public static PointList ScalePointsBy(IEnumerable<Point> points, double scale)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(ScaleVectorValues(item.X, item.Y, scale));
        }
        return result;
    }

    /// <summary>
    /// Appends the scaled points to target without clearing it.
    /// </summary>
    public static void ScalePointsByInto(IEnumerable<Point> points, double scale, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(ScaleVectorValues(item.X, item.Y, scale));
        }
    }

    /// <summary>
    /// Separate factors per axis, about the origin; xScale 2 and yScale 1 turn (1,1) into (2,1).
    /// </summary>
    public static Point ScaleComponents(double x, double y, double xScale, double yScale)
    {
        return new Point(x * xScale, y * yScale);
    }

    public static Point ScalePointComponents(in Point point, double xScale, double yScale)
    {
        return ScaleComponents(point.X, point.Y, xScale, yScale);
    }

    public static Segment ScaleBoxComponents(in Segment segment, double xScale, double yScale)
    {
        return new Segment
        {
            Start = ScaleComponents(segment.X1, segment.Y1, xScale, yScale),
            End = ScaleComponents(segment.X2, segment.Y2, xScale, yScale)
        };
    }

    /// <summary>
    /// The location and size are scaled by the same per-axis factors, so a negative factor gives a
    /// negative width or height.
    /// </summary>
    public static Bounds2D ScaleFrameComponents(in Bounds2D bounds, double xScale, double yScale)
    {
        Point location = ScaleComponents(bounds.X, bounds.Y, xScale, yScale);
        Point size = ScaleComponents(bounds.Width, bounds.Height, xScale, yScale);
        return new Bounds2D(in location, in size);
    }

    /// <summary>
    /// The Min and Max corners are scaled per axis, and the result is turned back into a Rectangle
    /// through RectToSegment.
    /// </summary>
    public static Rectangle ScaleSegmentComponents(in Rectangle rectangle, double xScale, double yScale)
    {
        Segment segment = new Segment
        {
            Start = ScaleComponents(rectangle.MinX, rectangle.MinY, xScale, yScale),
            End = ScaleComponents(rectangle.MaxX, rectangle.MaxY, xScale, yScale)
        };
        return GeometryHelpers.RectToSegment(in segment);
    }

    public static Triangle ScaleTriangleComponents(in Triangle triangle, double xScale, double yScale)
    {
        return new Triangle
        {
            A = ScalePointComponents(in triangle.A, xScale, yScale),
            B = ScalePointComponents(in triangle.B, xScale, yScale),
            C = ScalePointComponents(in triangle.C, xScale, yScale)
        };
    }

    public static Quad ScaleQuadComponents(in Quad quad, double xScale, double yScale)
    {
        return new Quad
        {
            A = ScalePointComponents(in quad.A, xScale, yScale),
            B = ScalePointComponents(in quad.B, xScale, yScale),
            C = ScalePointComponents(in quad.C, xScale, yScale),
            D = ScalePointComponents(in quad.D, xScale, yScale)
        };
    }

    /// <summary>
    /// Samples the circle with CircleToPoints, then scales each sample per axis about the origin,
    /// not about the circle's centre, so the polygon also moves unless the centre is at the origin.
    /// </summary>
    public static Polygon ApproximateCircleScaled(in Circle circle, double xScale, double yScale, int parts = 5)
    {
        Polygon polygon = new Polygon();
        ScalePointsComponentsInto(GeometryHelpers.CircleToPoints(in circle, parts), xScale, yScale, polygon);
        return polygon;
    }

    /// <summary>
    /// Arc samples from ArcToPoints are scaled per axis into a Polyline.
    /// </summary>
    public static Polyline ApproximateSectorScaled(in Arc2D arc, double xScale, double yScale, int parts = 5)
    {
        Polyline polyline = new Polyline();
        ScalePointsComponentsInto(GeometryHelpers.ArcToPoints(in arc, parts), xScale, yScale, polyline);
        return polyline;
    }

    /// <summary>
    /// New list of points scaled per axis, in input order.
    /// </summary>
    public static PointList ScalePointsComponents(IEnumerable<Point> points, double xScale, double yScale)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(ScalePointComponents(in item, xScale, yScale));
        }
        return result;
    }

    /// <summary>
    /// Appends the points scaled per axis to target.
    /// </summary>
    public static void ScalePointsComponentsInto(IEnumerable<Point> points, double xScale, double yScale, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(ScalePointComponents(in item, xScale, yScale));
        }
    }

    /// <summary>
    /// Unlike TurnPointAroundCoords, this turns about the origin first and then adds (cx, cy).
    /// Example: (1,0) with centre (5,5), a sine of 1 and a cosine of 0 turns to (0,1) and ends at
    /// (5,6), while the Around form would give (10,1).
    /// </summary>
    public static Point TurnPointOffsetCoords(double x, double y, double cx, double cy, Direction2D degrees)
    {
        Point turned = TurnPoint(x, y, degrees);
        return new Point(turned.X + cx, turned.Y + cy);
    }

    public static Point TurnPointOffset(in Point point, in Point center, Direction2D degrees)
    {
        return TurnPointOffsetCoords(point.X, point.Y, center.X, center.Y, degrees);
    }

    public static Segment TurnBoxOffset(in Segment segment, in Point center, Direction2D degrees)
    {
        return new Segment
        {
            Start = TurnPointOffsetCoords(segment.X1, segment.Y1, center.X, center.Y, degrees),
            End = TurnPointOffsetCoords(segment.X2, segment.Y2, center.X, center.Y, degrees)
        };
    }

    /// <summary>
    /// The location is turned and then shifted by center, but the size is only turned, since it is
    /// a vector.
    /// </summary>
    public static Bounds2D TurnFrameOffset(in Bounds2D bounds, in Point center, Direction2D degrees)
    {
        return new Bounds2D
        {
            Location = TurnPointOffsetCoords(bounds.X, bounds.Y, center.X, center.Y, degrees),
            Size = TurnPoint(bounds.Width, bounds.Height, degrees)
        };
    }

    /// <summary>
    /// Rectangle to Quad, then each corner is turned and shifted.
    /// </summary>
    public static Quad TurnSegmentOffset(in Rectangle rectangle, in Point center, Direction2D degrees)
    {
        Quad poly = GeometryHelpers.SegmentToQuad(in rectangle);
        return TurnQuadOffset(in poly, in center, degrees);
    }

    public static Triangle TurnTriangleOffset(in Triangle triangle, in Point center, Direction2D degrees)
    {
        return new Triangle
        {
            A = TurnPointOffset(in triangle.A, in center, degrees),
            B = TurnPointOffset(in triangle.B, in center, degrees),
            C = TurnPointOffset(in triangle.C, in center, degrees)
        };
    }

    public static Quad TurnQuadOffset(in Quad quad, in Point center, Direction2D degrees)
    {
        return new Quad
        {
            A = TurnPointOffset(in quad.A, in center, degrees),
            B = TurnPointOffset(in quad.B, in center, degrees),
            C = TurnPointOffset(in quad.C, in center, degrees),
            D = TurnPointOffset(in quad.D, in center, degrees)
        };
    }

    /// <summary>
    /// The centre is turned about the origin and then shifted by center; the radius is kept.
    /// </summary>
    public static Circle TurnCircleOffset(in Circle circle, in Point center, Direction2D degrees)
    {
        Point moved = TurnPointOffsetCoords(circle.CenterX, circle.CenterY, center.X, center.Y, degrees);
        return new Circle(in moved, circle.Radius);
    }

    /// <summary>
    /// The centre is turned and shifted, and both angles get degrees added and are normalized.
    /// </summary>
    public static Arc2D TurnSectorOffset(in Arc2D arc, in Point center, Direction2D degrees)
    {
        Point moved = TurnPointOffsetCoords(arc.Center.X, arc.Center.Y, center.X, center.Y, degrees);
        return new Arc2D(in moved, arc.Radius, (arc.StartAngle + degrees).Normalized, (arc.EndAngle + degrees).Normalized);
    }

    /// <summary>
    /// New list of points, each turned and then shifted by center.
    /// </summary>
    public static PointList TurnPointsOffset(IEnumerable<Point> points, in Point center, Direction2D degrees)
    {
        PointList result = new PointList();
        foreach (Point item in points)
        {
            result.Add(TurnPointOffset(in item, in center, degrees));
        }
        return result;
    }

    /// <summary>
    /// Appends the turned and shifted points to target without clearing it.
    /// </summary>
    public static void TurnPointsOffsetInto(IEnumerable<Point> points, in Point center, Direction2D degrees, PointList target)
    {
        foreach (Point item in points)
        {
            target.Add(TurnPointOffset(in item, in center, degrees));
        }
    }
}
