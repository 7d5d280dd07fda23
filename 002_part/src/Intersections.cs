/*
 * Intersection and overlap tests for 2D segments, lines, rectangles, triangles, quads and circles.
 * A line is a Bounds2D value, which the code reads as an origin plus a direction. A few scalar
 * routines do the arithmetic: IntersectSegmentsScalar, IntersectLinesScalar,
 * SegmentsOverlapScalar, SegmentsTouch and the rectangle routines. Overloads that take Point,
 * Point3, Segment or Rectangle unpack X and Y and forward to them. Shape-versus-shape point
 * queries walk the Edges of each shape, run a segment test per edge or edge pair, and append hits
 * to a new PointList, skipping a hit equal to the last one appended. Boolean tests combine the
 * same edge tests with point-containment helpers from GeometryHelpers and the shape types; the
 * class holds no fields, so results come back only through return values and out parameters.
 */
using System;
namespace Msf.Geometry;

public static partial class Intersections
{
    /// <summary>
    /// Tests the closed segment P1(x1,y1)–P2(x2,y2) against P3(x3,y3)–P4(x4,y4) and, on success,
    /// writes one meeting point. It rejects cheaply on the x extents and then the y extents. It
    /// then checks both segment parameters against 0..1 while they are still multiplied by the
    /// shared denominator, and divides only once, to place the point. SegmentsOverlapScalar repeats
    /// the same tests without the point, so any change to the acceptance rules here belongs there
    /// too.
    /// </summary>
    public static bool IntersectSegmentsScalar(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out Point intersection)
    {
        // Set first, so every early false return leaves the out value at Point.Zero.
        intersection = Point.Zero;
        double ax = x2 - x1;
        // The second direction is taken reversed, as P3 minus P4; alpha, beta and the denominator
        // below are written for that sign, so flipping it alone would invert every range test.
        double bx = x3 - x4;

        double loX;
        double hiX;
        // Orders the first segment's x ends into loX and hiX; for x1=5 and x2=1, ax is -4, so loX
        // is 1 and hiX is 5.
        if (ax < 0)
        {
            loX = x2;
            hiX = x1;
        }
        else
        {
            hiX = x2;
            loX = x1;
        }

        // bx > 0 means x3 lies right of x4, so x4 is the second segment's low end. The extents are
        // rejected only when strictly apart, so ends that merely touch go on to the exact test.
        if (bx > 0)
        {
            if (hiX < x4 || x3 < loX)
                return false;
        }
        else
        {
            if (hiX < x3 || x4 < loX)
                return false;
        }

        double hiY;
        double loY;
        double ay = y2 - y1;
        double by = y3 - y4;
        // Same ordering and strict rejection for y as for x above.
        if (ay < 0)
        {
            loY = y2;
            hiY = y1;
        }
        else
        {
            hiY = y2;
            loY = y1;
        }

        if (by > 0)
        {
            if (hiY < y4 || y3 < loY) return false;
        }
        else
        {
            if (hiY < y3 || y4 < loY) return false;
        }

        // C is the offset from P3 to P1; it feeds both parameter numerators.
        double cx = x1 - x3;
        double cy = y1 - y3;
        // alpha divided by denominator is the parameter s along the first segment, with P = P1 +
        // s(P2 − P1).
        double alpha = by * cx - bx * cy;
        // The denominator is zero exactly when the two directions are parallel.
        double denominator = ay * bx - ax * by;
        // Checks 0 ≤ alpha/denominator ≤ 1 without dividing, flipping the bounds when the
        // denominator is negative. With a zero denominator the else branch passes only alpha = 0,
        // which happens when P1 lies on the second segment's line. Parallel segments on separate
        // lines are therefore rejected here, and collinear ones go on.
        if (denominator > 0)
        {
            if (alpha < 0 || alpha > denominator) return false;
        }
        else
        {
            if (alpha > 0 || alpha < denominator) return false;
        }

        // beta divided by denominator is the parameter u along the second segment, from P3 toward
        // P4; it gets the same range test.
        double beta = ax * cy - ay * cx;
        if (denominator > 0)
        {
            if (beta < 0 || beta > denominator) return false;
        }
        else
        {
            if (beta > 0 || beta < denominator) return false;
        }

        // t here equals the denominator, recomputed from the same products, and the next line
        // divides alpha by it. Example: (0,0)–(2,2) against (0,2)–(2,0) gives ax=2, ay=2, bx=-2,
        // by=2, cx=0, cy=-2 and t=-8; then t becomes -4/-8 = 0.5 and the point is (1,1).
        double t = ax * -by - ay * -bx;
        // A denominator that MathUtil.IsZero treats as zero means the directions are parallel, and
        // the range tests above have passed, so the segments are collinear or nearly so. An
        // endpoint is returned instead of dividing by almost nothing.
        if (!MathUtil.IsZero(t))
        {
            t = (cy * -bx - cx * -by) / t;
            intersection.X = x1 + t * ax;
            intersection.Y = y1 + t * ay;
        }
        else
        {
            // Holds when P1 − P3 is parallel to the first direction, that is when P3 lies on the
            // first segment's line; P3 is then reported, otherwise P4. A shared stretch of
            // collinear segments yields just this one point.
            if (MathUtil.AreEqual(ax * -cy, -cx * ay))
            {
                intersection.X = x3;
                intersection.Y = y3;
            }
            else
            {
                intersection.X = x4;
                intersection.Y = y4;
            }
        }

        return true;
    }
    /// <summary>
    /// Forwards the X and Y of each Point to IntersectSegmentsScalar.
    /// </summary>
    public static bool IntersectSegmentsPoints(in Point start1, in Point end1, in Point start2, in Point end2, out Point intersection)
    {
        return Intersections.IntersectSegmentsScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y, out intersection);
    }
    /// <summary>
    /// Only X and Y of each Point3 are passed on; any further coordinate plays no part.
    /// </summary>
    public static bool IntersectSegmentsVectors(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2, out Point intersection)
    {
        return Intersections.IntersectSegmentsScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y, out intersection);
    }
    /// <summary>
    /// The first segment becomes P1–P2 and the second P3–P4 of the scalar test.
    /// </summary>
    public static bool IntersectSegmentPair(in Segment first, in Segment second, out Point intersection)
    {
        return Intersections.IntersectSegmentsScalar(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2, out intersection);
    }

    /// <summary>
    /// Intersects the infinite lines through both segments, then keeps the point only if
    /// PointIntersectsBoxSegment accepts it for the first segment with tolerance 1e-10. The second
    /// segment's ends are never checked, so it acts as a full line. Parallel or collinear inputs
    /// return false, because IntersectLinesScalar refuses a zero denominator.
    /// </summary>
    public static bool SegmentCrossesSegment(in Segment first, in Segment second, out Point intersection)
    {
        if (!Intersections.IntersectLinesScalar(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2, out intersection))
            return false;
        return GeometryHelpers.PointIntersectsBoxSegment(intersection, first, 1e-10);
    }
    /// <summary>
    /// BoundsToRect turns the Bounds2D into a Segment so the infinite-line solver can be used. The
    /// point must then pass both the box test against segment and IsPointOnLineSegmentOf against
    /// the Bounds2D, each with tolerance 1e-10.
    /// </summary>
    public static bool SegmentCrossesLine(in Segment segment, in Bounds2D line, out Point intersection)
    {
        Segment lineSegment = GeometryHelpers.BoundsToRect(line);
        if (!Intersections.IntersectSegmentLine(segment, lineSegment, out intersection))
            return false;
        if (GeometryHelpers.PointIntersectsBoxSegment(intersection, segment, 1e-10))
            return GeometryHelpers.IsPointOnLineSegmentOf(intersection, line, 1e-10);
        return false;
    }
    /// <summary>
    /// Collects the points where segment meets each edge in rectangle.Edges, in edge order. A hit
    /// equal to the last point added is skipped, which drops the repeat when segment passes through
    /// a corner shared by two consecutive edges; equal points that are not adjacent in the list
    /// both stay. points is always a new list and is empty when false is returned.
    /// </summary>
    public static bool IntersectPolygonSegments(in Segment segment, in Rectangle rectangle, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            Point point;
            if (Intersections.IntersectSegmentPair(segment, edge, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Same collection and duplicate rule as IntersectPolygonSegments, over the edges of a
    /// Triangle.
    /// </summary>
    public static bool IntersectPolylineSegments(in Segment segment, in Triangle triangle, out PointList points)
    {
        points = new PointList();
        Triangle tri = triangle;
        foreach (Segment edge in tri.Edges)
        {
            Point point;
            if (Intersections.IntersectSegmentPair(segment, edge, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Same collection and duplicate rule as IntersectPolygonSegments, over the edges of a Quad.
    /// </summary>
    public static bool IntersectQuadSegments(in Segment segment, in Quad quad, out PointList points)
    {
        points = new PointList();
        Quad q = quad;
        foreach (Segment edge in q.Edges)
        {
            Point point;
            if (Intersections.IntersectSegmentPair(segment, edge, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Gets up to two candidates from the infinite line through segment and the circle. It keeps
    /// those that PointIntersectsBoxSegment accepts for segment with tolerance 1e-10, in the order
    /// IntersectCircleLine gives them.
    /// </summary>
    public static bool IntersectCircleSegments(in Segment segment, in Circle circle, out PointList points)
    {
        points = new PointList();
        PointList candidates;
        if (!Intersections.IntersectCircleLine(segment, circle, out candidates))
        {
            return false;
        }
        foreach (Point candidate in candidates)
        {
            if (GeometryHelpers.PointIntersectsBoxSegment(candidate, segment, 1e-10))
            {
                points.Add(candidate);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Meets two infinite lines, through P1–P2 and P3–P4. t is the parameter along the first line
    /// and is not limited to 0..1, so the point may lie outside both segments. Example: (0,0)–(2,2)
    /// and (0,2)–(2,0) give a denominator of -8, then t = -4/-8 = 0.5 and the point (1,1).
    /// </summary>
    public static bool IntersectLinesScalar(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out Point intersection)
    {
        intersection = Point.Zero;
        double dx1 = x2 - x1;
        double dx2 = x4 - x3;
        double offsetX = x1 - x3;
        double dy1 = y2 - y1;
        double offsetY = y1 - y3;
        double dy2 = y4 - y3;
        double denominator = dx1 * dy2 - dy1 * dx2;
        // Parallel and collinear lines share no single point, so both return false with the out
        // value left at Point.Zero.
        if (MathUtil.IsZero(denominator))
        {
            return false;
        }
        double t = (offsetY * dx2 - offsetX * dy2) / denominator;
        intersection.X = x1 + t * dx1;
        intersection.Y = y1 + t * dy1;
        return true;
    }
    public static bool IntersectLinesPoints(in Point start1, in Point end1, in Point start2, in Point end2, out Point intersection)
    {
        return Intersections.IntersectLinesScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y, out intersection);
    }
    public static bool IntersectLinesVectors(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2, out Point intersection)
    {
        return Intersections.IntersectLinesScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y, out intersection);
    }
    /// <summary>
    /// Although both arguments are Segments, each is treated as an infinite line.
    /// </summary>
    public static bool IntersectSegmentLine(in Segment first, in Segment second, out Point intersection)
    {
        return Intersections.IntersectLinesScalar(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2, out intersection);
    }
    /// <summary>
    /// The point is checked only against the Bounds2D with IsPointOnLineSegmentOf, so segment
    /// counts as a full line. The &amp;&amp; keeps that check from running when the lines are
    /// parallel.
    /// </summary>
    public static bool SegmentLineInCircle(in Segment segment, in Bounds2D line, out Point intersection)
    {
        Segment lineSegment = GeometryHelpers.BoundsToRect(line);
        return Intersections.IntersectSegmentLine(segment, lineSegment, out intersection) && GeometryHelpers.IsPointOnLineSegmentOf(intersection, line, 1e-10);
    }
    /// <summary>
    /// Each rectangle edge is passed as the first argument of SegmentCrossesSegment, so hits are
    /// bounded by the edge while segment acts as an infinite line. Consecutive equal hits are
    /// dropped as in IntersectPolygonSegments.
    /// </summary>
    public static bool SegmentCrossesPolygon(in Segment segment, in Rectangle rectangle, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesSegment(edge, segment, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Triangle counterpart of SegmentCrossesPolygon, with the same argument order and duplicate
    /// rule.
    /// </summary>
    public static bool SegmentCrossesPolyline(in Segment segment, in Triangle triangle, out PointList points)
    {
        points = new PointList();
        Triangle tri = triangle;
        foreach (Segment edge in tri.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesSegment(edge, segment, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Quad counterpart of SegmentCrossesPolygon, with the same argument order and duplicate rule.
    /// </summary>
    public static bool SegmentCrossesQuad(in Segment segment, in Quad quad, out PointList points)
    {
        points = new PointList();
        Quad q = quad;
        foreach (Segment edge in q.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesSegment(edge, segment, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }

    // 圆和直线交点
    public static bool IntersectCircleLine(in Segment segment, in Circle circle, out PointList points)
    {
        // Created first, so a false result still hands back an empty list rather than null.
        points = new PointList();

        // 对直线方程，x = x0 + (x1-x0) * t  ; y = y0 +  (y1 - y0) * t 
        // 代入圆的方程化简得到 A t^2 + B t + C = 0
        // 其中A =  (x1 - x0) ^2 + (y1 - y0)^2 
        // B = 2[ (x1-x0)(x0-x) + (y1-y0)(y0 - y) ]  
        // C = (x0 - x) ^2 + (y0-y) ^2 - r^2
        // 再利用求根公式:x1,2 = [-b(+-)sqrt(b*b-4ac)]/2a

        double a = MathUtil.Square(segment.X2 - segment.X1) + MathUtil.Square(segment.Y2 - segment.Y1);
        // B from the comment above, with (x, y) as the circle centre.
        double b = 2.0 * ((segment.X2 - segment.X1) * (segment.X1 - circle.CenterX) + (segment.Y2 - segment.Y1) * (segment.Y1 - circle.CenterY));
        // C in expanded form: cx² + cy² + x1² + y1² − 2(cx·x1 + cy·y1) equals (x1 − cx)² + (y1 −
        // cy)², and r² is then subtracted. Example: segment (0,0)–(2,0) with centre (1,0) and
        // radius 1 gives a=4, b=-4, c=0.
        double c = circle.CenterX * circle.CenterX + circle.CenterY * circle.CenterY + segment.X1 * segment.X1 + segment.Y1 * segment.Y1 - 2.0 * (circle.CenterX * segment.X1 + circle.CenterY * segment.Y1) - circle.Radius * circle.Radius;
        // Continuing the example, the discriminant is 16 − 0 = 16, so two roots follow.
        double discriminant = b * b - 4.0 * a * c;
        // This strict test runs before the IsZero one, so a discriminant that is tiny but negative
        // returns false; only one at or just above zero is treated as tangent.
        if (discriminant < 0.0)
        {
            return false;
        }
        else if (MathUtil.IsZero(discriminant))
        {
            // Tangent case: one root, t = −b/2a, and one point. Roots are not limited to 0..1, so
            // the point may lie past segment's ends; callers filter.
            double t = (0.0 - b) / (2.0 * a);
            points.Add(new Point(segment.X1 + t * (segment.X2 - segment.X1), segment.Y1 + t * (segment.Y2 - segment.Y1)));
            return true;
        }
        else if (discriminant > 0.0)
        {
            // In the example the root is 4, so t is (4+4)/8 = 1, giving (2,0), then (4−4)/8 = 0,
            // giving (0,0). The + root always comes first in the list.
            double root = Math.Sqrt(discriminant);
            double t = (0.0 - b + root) / (2.0 * a);
            points.Add(new Point(segment.X1 + t * (segment.X2 - segment.X1), segment.Y1 + t * (segment.Y2 - segment.Y1)));

            t = (0.0 - b - root) / (2.0 * a);
            points.Add(new Point(segment.X1 + t * (segment.X2 - segment.X1), segment.Y1 + t * (segment.Y2 - segment.Y1)));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Treats each Bounds2D as a ray from its origin along its direction. t is the parameter along
    /// the first ray and u along the second, and both must be at least zero under
    /// MathUtil.IsGreaterOrEqual. Example: first from (0,0) along (1,0), second from (2,-1) along
    /// (0,1): denominator 1, t = 2, u = 1, point (2,0).
    /// </summary>
    public static bool IntersectLinePair(in Bounds2D first, in Bounds2D second, out Point intersection)
    {
        double denominator = second.DirectionY * first.DirectionX - second.DirectionX * first.DirectionY;
        // An exact comparison, not MathUtil.IsZero, so nearly parallel rays still take the
        // division branch.
        if (denominator != 0)
        {
            double t = (second.DirectionX * (first.OriginY - second.OriginY) - second.DirectionY * (first.OriginX - second.OriginX)) / denominator;
            double u = (first.DirectionY * (second.OriginX - first.OriginX) - first.DirectionX * (second.OriginY - first.OriginY)) / denominator;

            if (MathUtil.IsGreaterOrEqual(t, 0) && MathUtil.IsGreaterOrEqual(u, 0))
            {
                intersection = new Point(first.OriginX + first.DirectionX * t, first.OriginY + first.DirectionY * t);
                return true;
            }
            intersection = Point.Zero;
            return false;
        }

        // For parallel rays, if IsPointOnLineSegmentAt accepts the second origin on the first with
        // tolerance 1e-10, that origin is the answer; otherwise the first origin is tried against
        // the second.
        if (GeometryHelpers.IsPointOnLineSegmentAt(second.OriginX, second.OriginY, first, 1e-10))
        {
            intersection = new Point(second.OriginX, second.OriginY);
            return true;
        }
        if (GeometryHelpers.IsPointOnLineSegmentAt(first.OriginX, first.OriginY, second, 1e-10))
        {
            intersection = new Point(first.OriginX, first.OriginY);
            return true;
        }
        intersection = Point.Zero;
        return false;
    }

    /// <summary>
    /// Each rectangle edge goes through SegmentCrossesLine, so a hit must lie on the edge and pass
    /// IsPointOnLineSegmentOf for the Bounds2D; consecutive equal hits are dropped.
    /// </summary>
    public static bool LineCrossesPolygon(in Bounds2D line, in Rectangle rectangle, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesLine(edge, line, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Triangle counterpart of LineCrossesPolygon.
    /// </summary>
    public static bool LineCrossesPolyline(in Bounds2D line, in Triangle triangle, out PointList points)
    {
        points = new PointList();
        Triangle tri = triangle;
        foreach (Segment edge in tri.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesLine(edge, line, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Quad counterpart of LineCrossesPolygon.
    /// </summary>
    public static bool LineCrossesQuad(in Bounds2D line, in Quad quad, out PointList points)
    {
        points = new PointList();
        Quad q = quad;
        foreach (Segment edge in q.Edges)
        {
            Point point;
            if (Intersections.SegmentCrossesLine(edge, line, out point))
            {
                if (points.Count != 0)
                {
                    Point last = points.Last;
                    if (Point.AreEqual(last, point))
                    {
                        continue;
                    }
                }
                points.Add(point);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Solves the infinite line from BoundsToRect against the circle. It keeps only the candidates
    /// that IsPointOnLineSegmentOf accepts for the Bounds2D with tolerance 1e-10, in the order
    /// IntersectCircleLine produced them.
    /// </summary>
    public static bool LineCrossesCircle(in Bounds2D line, in Circle circle, out PointList points)
    {
        points = new PointList();
        Segment lineSegment = GeometryHelpers.BoundsToRect(line);
        PointList candidates;
        if (!Intersections.IntersectCircleLine(lineSegment, circle, out candidates))
        {
            return false;
        }
        foreach (Point candidate in candidates)
        {
            if (GeometryHelpers.IsPointOnLineSegmentOf(candidate, line, 1e-10))
            {
                points.Add(candidate);
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Finds where edges of box 1 (minX1..maxX1, minY1..maxY1) cross edges of box 2, reading each
    /// min as not above its max. Each block pairs one vertical edge of a box with both horizontal
    /// edges of the other. A point is added when its x lies in the other box's x range and its y in
    /// this box's y range. Example: (0,0,2,2) with (1,1,3,3) yields (2,1) and (1,2). Nothing is
    /// deduplicated, so shared corners, as with identical boxes, appear more than once.
    /// </summary>
    public static bool IntersectRectangleSegments(double minX1, double minY1, double maxX1, double maxY1, double minX2, double minY2, double maxX2, double maxY2, out PointList points)
    {
        points = new PointList();
        if (minX1 >= minX2 && minX1 <= maxX2)
        {
            if (minY2 >= minY1 && minY2 <= maxY1)
            {
                points.Add(new Point(minX1, minY2));
            }
            if (maxY2 >= minY1 && maxY2 <= maxY1)
            {
                points.Add(new Point(minX1, maxY2));
            }
        }
        if (maxX1 >= minX2 && maxX1 <= maxX2)
        {
            if (minY2 >= minY1 && minY2 <= maxY1)
            {
                points.Add(new Point(maxX1, minY2));
            }
            if (maxY2 >= minY1 && maxY2 <= maxY1)
            {
                points.Add(new Point(maxX1, maxY2));
            }
        }
        if (minX2 >= minX1 && minX2 <= maxX1)
        {
            if (minY1 >= minY2 && minY1 <= maxY2)
            {
                points.Add(new Point(minX2, minY1));
            }
            if (maxY1 >= minY2 && maxY1 <= maxY2)
            {
                points.Add(new Point(minX2, maxY1));
            }
        }
        if (maxX2 >= minX1 && maxX2 <= maxX1)
        {
            if (minY1 >= minY2 && minY1 <= maxY2)
            {
                points.Add(new Point(maxX2, minY1));
            }
            if (maxY1 >= minY2 && maxY1 <= maxY2)
            {
                points.Add(new Point(maxX2, maxY1));
            }
        }
        return points.Count > 0;
    }
    public static bool IntersectRectangles(Rectangle first, Rectangle second, out PointList points)
    {
        // Forwards MinX, MinY, MaxX, MaxY of each rectangle in the order the scalar version
        // expects.
        return Intersections.IntersectRectangleSegments(first.MinX, first.MinY, first.MaxX, first.MaxY, second.MinX, second.MinY, second.MaxX, second.MaxY, out points);
    }
    /// <summary>
    /// On each axis the overlap runs from the larger min to the smaller max; (0,0,2,2) and
    /// (1,1,3,3) give (1,1,2,2). Boxes that only touch pass the ≥ tests and yield a zero-width or
    /// zero-height rectangle with true. Disjoint boxes give Rectangle.Zero and false.
    /// </summary>
    public static bool IntersectRectangleBounds(double minX1, double minY1, double maxX1, double maxY1, double minX2, double minY2, double maxX2, double maxY2, out Rectangle overlap)
    {
        double minX = Math.Max(minX1, minX2);
        double maxX = Math.Min(maxX1, maxX2);
        double minY = Math.Max(minY1, minY2);
        double maxY = Math.Min(maxY1, maxY2);
        if (maxX >= minX)
        {
            if (maxY >= minY)
            {
                overlap = new Rectangle(minX, minY, maxX, maxY);
                return true;
            }
        }
        overlap = Rectangle.Zero;
        return false;
    }
    /// <summary>
    /// Unpacks both rectangles for IntersectRectangleBounds.
    /// </summary>
    public static bool IntersectRectangleBoundsPair(Rectangle first, Rectangle second, out Rectangle overlap)
    {
        return Intersections.IntersectRectangleBounds(first.MinX, first.MinY, first.MaxX, first.MaxY, second.MinX, second.MinY, second.MaxX, second.MaxY, out overlap);
    }
    /// <summary>
    /// Tests every rectangle edge against every triangle edge with IntersectSegmentPair. The
    /// duplicate check compares only with the last point added across both loops, and its continue
    /// moves on to the next triangle edge.
    /// </summary>
    public static bool PolygonPolylineIntersections(in Rectangle rectangle, in Triangle triangle, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            Triangle tri = triangle;
            foreach (Segment other in tri.Edges)
            {
                Point point;
                if (Intersections.IntersectSegmentPair(edge, other, out point))
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Quad counterpart of PolygonPolylineIntersections, over every rectangle-edge and quad-edge
    /// pair.
    /// </summary>
    public static bool PolygonQuadIntersections(in Rectangle rectangle, in Quad quad, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            Quad q = quad;
            foreach (Segment other in q.Edges)
            {
                Point point;
                if (Intersections.IntersectSegmentPair(edge, other, out point))
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// For each rectangle edge, adds that edge's circle hits from IntersectCircleSegments, skipping
    /// any point equal to the one added just before it. This drops the repeat where the circle
    /// passes through the corner of two consecutive edges.
    /// </summary>
    public static bool PolygonCircleIntersections(in Rectangle rectangle, in Circle circle, out PointList points)
    {
        points = new PointList();
        Rectangle rect = rectangle;
        foreach (Segment edge in rect.Edges)
        {
            PointList found;
            if (Intersections.IntersectCircleSegments(edge, circle, out found))
            {
                foreach (Point point in found)
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// All edge pairs of two triangles, with the same duplicate rule as
    /// PolygonPolylineIntersections.
    /// </summary>
    public static bool PolylinesIntersect(in Triangle first, in Triangle second, out PointList points)
    {
        points = new PointList();
        Triangle tri = first;
        foreach (Segment edge in tri.Edges)
        {
            Triangle other = second;
            foreach (Segment otherEdge in other.Edges)
            {
                Point point;
                if (Intersections.IntersectSegmentPair(edge, otherEdge, out point))
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Every triangle-edge and quad-edge pair, with the same duplicate rule as
    /// PolygonPolylineIntersections.
    /// </summary>
    public static bool PolylineQuadIntersections(in Triangle triangle, in Quad quad, out PointList points)
    {
        points = new PointList();
        Triangle tri = triangle;
        foreach (Segment edge in tri.Edges)
        {
            Quad q = quad;
            foreach (Segment other in q.Edges)
            {
                Point point;
                if (Intersections.IntersectSegmentPair(edge, other, out point))
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Collects the circle hits of each triangle edge, with the same duplicate rule as
    /// PolygonCircleIntersections.
    /// </summary>
    public static bool NumericUtil(in Triangle triangle, in Circle circle, out PointList points)
    {
        points = new PointList();
        Triangle tri = triangle;
        foreach (Segment edge in tri.Edges)
        {
            PointList found;
            if (Intersections.IntersectCircleSegments(edge, circle, out found))
            {
                foreach (Point point in found)
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// All edge pairs of two quads, with the same duplicate rule as PolygonPolylineIntersections.
    /// </summary>
    public static bool QuadsIntersect(in Quad first, in Quad second, out PointList points)
    {
        points = new PointList();
        Quad q = first;
        foreach (Segment edge in q.Edges)
        {
            Quad other = second;
            foreach (Segment otherEdge in other.Edges)
            {
                Point point;
                if (Intersections.IntersectSegmentPair(edge, otherEdge, out point))
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    /// <summary>
    /// Collects the circle hits of each quad edge, with the same duplicate rule as
    /// PolygonCircleIntersections.
    /// </summary>
    public static bool QuadCircleIntersections(in Quad quad, in Circle circle, out PointList points)
    {
        points = new PointList();
        Quad q = quad;
        foreach (Segment edge in q.Edges)
        {
            PointList found;
            if (Intersections.IntersectCircleSegments(edge, circle, out found))
            {
                foreach (Point point in found)
                {
                    if (points.Count != 0)
                    {
                        Point last = points.Last;
                        if (Point.AreEqual(last, point))
                        {
                            continue;
                        }
                    }
                    points.Add(point);
                }
            }
        }
        return points.Count > 0;
    }
    public static bool IntersectCircles(in Circle first, in Circle second, out Point point1, out Point point2)
    {
        double distance = GeometryHelpers.Distance(first.CenterX, first.CenterY, second.CenterX, second.CenterY);
        double distanceSquared = distance * distance;
        double firstRadiusSquared = first.Radius * first.Radius;
        double secondRadiusSquared = second.Radius * second.Radius;
        // Circles whose centres coincide, or that are apart or nested, have no crossing points,
        // so false is returned for them before the division.
        if (MathUtil.IsZero(distance) || distance > first.Radius + second.Radius || distance < Math.Abs(first.Radius - second.Radius))
        {
            point1 = Point.Zero;
            point2 = Point.Zero;
            return false;
        }
        // along is the distance from the first centre to the chord through both crossing points,
        // measured along the line of centres. Example: centres (0,0) and (6,0), both radii 5:
        // along = (36 − 25 + 25)/12 = 3.
        double along = (distanceSquared - secondRadiusSquared + firstRadiusSquared) / (2.0 * distance);
        // Half the chord length, which in the example is sqrt(25 − 9) = 4. The clamp at zero keeps
        // rounding at tangency from taking the root of a small negative number.
        double height = Math.Sqrt(Math.Max(0.0, firstRadiusSquared - along * along));
        double alongRatio = along / distance;
        double heightRatio = height / distance;
        double dx = second.CenterX - first.CenterX;
        double dy = second.CenterY - first.CenterY;
        // The base point is the chord midpoint, (3,0) in the example.
        double baseX = first.CenterX + alongRatio * dx;
        double baseY = first.CenterY + alongRatio * dy;
        // After scaling, (dx, dy) has length height and points along the centre line, so the lines
        // below turn it by plus and minus 90 degrees.
        dx *= heightRatio;
        dy *= heightRatio;
        // The example gives point1 (3,−4) and point2 (3,4); for tangent circles height is 0 and
        // both points coincide.
        point1.X = baseX + dy;
        point1.Y = baseY - dx;
        point2.X = baseX - dy;
        point2.Y = baseY + dx;
        return true;
    }
    /// <summary>
    /// Tests the edge (x1,y1)–(x2,y2) against the horizontal line at y, limited to minX..maxX. An
    /// endpoint exactly at y returns true at once, whatever its x and the limits.
    /// </summary>
    public static bool RayCrossesEdge(double x1, double y1, double x2, double y2, double minX, double maxX, double y)
    {
        if (y1 == y || y2 == y)
        {
            return true;
        }

        // Both ends on one side means no crossing. A horizontal edge is caught here as well, so
        // the division below never divides by zero.
        if ((y1 < y && y2 < y) || (y1 > y && y2 > y) || y2 == y1)
        {
            return false;
        }

        // Interpolates x at height y; edge (0,0)–(4,4) at y = 1 gives x = 1, which returns true
        // when 1 lies in minX..maxX.
        double x = (x2 - x1) / (y2 - y1) * (y - y1) + x1;
        if (x >= minX)
        {
            return x <= maxX;
        }
        return false;
    }
    /// <summary>
    /// Swaps x and y of both ends, so value is an x and min..max is a range of y, testing the edge
    /// against a vertical line.
    /// </summary>
    public static bool RayCrossesEdgeSwapped(double x1, double y1, double x2, double y2, double min, double max, double value)
    {
        return Intersections.RayCrossesEdge(y1, x1, y2, x2, min, max, value);
    }

    /// <summary>
    /// Runs the same extent and parameter tests as IntersectSegmentsScalar and returns only whether
    /// the closed segments share a point; collinear segments whose extents meet also pass.
    /// </summary>
    public static bool SegmentsOverlapScalar(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
    {
        double ax = x2 - x1;
        double bx = x3 - x4;

        double loX;
        double hiX;
        if (ax < 0)
        {
            loX = x2;
            hiX = x1;
        }
        else
        {
            hiX = x2;
            loX = x1;
        }

        if (bx > 0)
        {
            if (hiX < x4 || x3 < loX)
                return false;
        }
        else
        {
            if (hiX < x3 || x4 < loX)
                return false;
        }

        double hiY;
        double loY;
        double ay = y2 - y1;
        double by = y3 - y4;
        if (ay < 0)
        {
            loY = y2;
            hiY = y1;
        }
        else
        {
            hiY = y2;
            loY = y1;
        }

        if (by > 0)
        {
            if (hiY < y4 || y3 < loY) return false;
        }
        else
        {
            if (hiY < y3 || y4 < loY) return false;
        }

        double cx = x1 - x3;
        double cy = y1 - y3;
        double alpha = by * cx - bx * cy;
        double denominator = ay * bx - ax * by;
        if (denominator > 0)
        {
            if (alpha < 0 || alpha > denominator) return false;
        }
        else
        {
            if (alpha > 0 || alpha < denominator) return false;
        }

        double beta = ax * cy - ay * cx;
        if (denominator > 0)
        {
            if (beta < 0 || beta > denominator) return false;
        }
        else
        {
            if (beta > 0 || beta < denominator) return false;
        }

        return true;
    }
    public static bool SegmentsOverlapPoints(in Point start1, in Point end1, in Point start2, in Point end2)
    {
        // Forwards X and Y of each Point to SegmentsOverlapScalar.
        return Intersections.SegmentsOverlapScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y);
    }
    public static bool SegmentsOverlapVectors(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2)
    {
        // Only X and Y of each Point3 take part.
        return Intersections.SegmentsOverlapScalar(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y);
    }
    public static bool SegmentsOverlap(in Segment first, in Segment second)
    {
        // The first segment becomes P1–P2 and the second P3–P4.
        return Intersections.SegmentsOverlapScalar(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2);
    }
    public static bool SegmentOverlapsExtent(in Box32 box, in Segment segment)
    {
        // Box32's X1, Y1, X2, Y2 enter as the first segment's endpoints, so the box is tested as
        // the segment from (X1,Y1) to (X2,Y2).
        return Intersections.SegmentsOverlapScalar(box.X1, box.Y1, box.X2, box.Y2, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }
    public static bool AreOppositeSides(in Segment segment, in Segment other)
    {
        // Multiplies the int values of RectOrientation for each end of segment against other. A
        // product of zero or less is accepted, so a zero value at either end counts, as do values
        // of opposite sign.
        return (int)GeometryHelpers.RectOrientation(other, segment.X1, segment.Y1) * (int)GeometryHelpers.RectOrientation(other, segment.X2, segment.Y2) <= 0;
    }

    public static bool PolygonContainsSegment(in Segment segment, in Rectangle rectangle)
    {
        // Needs PolygonContainsPoint to accept the pair and BoxWithinSegmentSpan to reject it.
        return Intersections.PolygonContainsPoint(segment, rectangle) && !GeometryHelpers.BoxWithinSegmentSpan(segment, rectangle);
    }

    public static bool PolygonContainsPoint(in Segment segment, in Rectangle rectangle)
    {
        // RectToSegment gives the segment's bounding rectangle. The cheap box test in
        // RectangleBoundsOverlap runs first, and only overlapping boxes reach the
        // corner-orientation test in PolygonContainsPoint2.
        Rectangle bounds = GeometryHelpers.RectToSegment(segment);
        if (Intersections.RectangleBoundsOverlap(bounds, rectangle))
        {
            return Intersections.PolygonContainsPoint2(segment, rectangle);
        }
        return false;
    }

    public static bool TriangleContainsPoint(in Segment segment, in Triangle triangle)
    {
        // Short-circuit OR of SegmentsOverlap against triangle edges 0, 1 and 2 from
        // Triangle.EdgeOf.
        return Intersections.SegmentsOverlap(segment, Triangle.EdgeOf(in triangle, 0)) || Intersections.SegmentsOverlap(segment, Triangle.EdgeOf(in triangle, 1)) || Intersections.SegmentsOverlap(segment, Triangle.EdgeOf(in triangle, 2));
    }

    public static bool TriangleContainsPointEdges(in Segment segment, in Triangle triangle)
    {
        // Adds Triangle.Contains for each endpoint, so a segment that meets no edge but has an end
        // inside the triangle also returns true.
        return Intersections.TriangleContainsPoint(segment, triangle) || Triangle.Contains(in triangle, segment.X1, segment.Y1) || Triangle.Contains(in triangle, segment.X2, segment.Y2);
    }

    public static bool QuadContainsPoint(in Segment segment, in Quad quad)
    {
        // Quad counterpart of TriangleContainsPoint, over edges 0 to 3.
        return Intersections.SegmentsOverlap(segment, Quad.EdgeOf(in quad, 0)) || Intersections.SegmentsOverlap(segment, Quad.EdgeOf(in quad, 1)) || Intersections.SegmentsOverlap(segment, Quad.EdgeOf(in quad, 2)) || Intersections.SegmentsOverlap(segment, Quad.EdgeOf(in quad, 3));
    }

    public static bool QuadContainsPointEdges(in Segment segment, in Quad quad)
    {
        // Quad counterpart of TriangleContainsPointEdges, adding Quad.Contains for each endpoint.
        return Intersections.QuadContainsPoint(segment, quad) || Quad.Contains(in quad, segment.X1, segment.Y1) || Quad.Contains(in quad, segment.X2, segment.Y2);
    }

    public static bool CircleContainsPoint(in Segment segment, in Circle circle)
    {
        // Takes the point of segment nearest the centre from BoxClosestPoint and returns false
        // when it is farther than the radius, comparing squares to avoid a root. Past that, false
        // comes back only when IsXYWithinRadius accepts both endpoints; every other endpoint pair
        // gives true.
        Point closest = GeometryHelpers.BoxClosestPoint(segment, circle.CenterX, circle.CenterY);
        double distanceSquared = GeometryHelpers.SquaredDistance(closest.X, closest.Y, circle.CenterX, circle.CenterY);
        if (!(distanceSquared <= circle.Radius * circle.Radius))
        {
            return false;
        }
        if (GeometryHelpers.IsXYWithinRadius(segment.X1, segment.Y1, circle))
        {
            return !GeometryHelpers.IsXYWithinRadius(segment.X2, segment.Y2, circle);
        }
        return true;
    }

    public static bool CircleContainsPointSquared(in Segment segment, in Circle circle)
    {
        // Only the nearest-point distance test, without the endpoint check, so a segment with both
        // ends inside the radius still gives true.
        Point closest = GeometryHelpers.BoxClosestPoint(segment, circle.CenterX, circle.CenterY);
        double distanceSquared = GeometryHelpers.SquaredDistance(closest.X, closest.Y, circle.CenterX, circle.CenterY);
        return distanceSquared <= circle.Radius * circle.Radius;
    }
    public static bool SegmentsTouch(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
    {
        // When the direction cross products differ under MathUtil.AreEqual, the lines through the
        // segments are not parallel, and true is returned without looking at the segments'
        // extents. Parallel inputs give true only when AreCollinear accepts P1, P2 and P3 with
        // tolerance 1e-10.
        if (!MathUtil.AreEqual((x1 - x2) * (y3 - y4), (y1 - y2) * (x3 - x4)))
        {
            return true;
        }
        return GeometryHelpers.AreCollinear(x1, y1, x2, y2, x3, y3, 1e-10);
    }
    public static bool SegmentsTouchPoints(in Point start1, in Point end1, in Point start2, in Point end2)
    {
        // Forwards X and Y of each Point to SegmentsTouch.
        return Intersections.SegmentsTouch(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y);
    }
    public static bool SegmentsTouchVectors(in Point3 start1, in Point3 end1, in Point3 start2, in Point3 end2)
    {
        // Only X and Y of each Point3 take part.
        return Intersections.SegmentsTouch(start1.X, start1.Y, end1.X, end1.Y, start2.X, start2.Y, end2.X, end2.Y);
    }
    public static bool SegmentsTouchSegments(in Segment first, in Segment second)
    {
        // The first segment becomes P1–P2 and the second P3–P4.
        return Intersections.SegmentsTouch(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2);
    }
    public static bool PolygonContainsPoint2(in Segment segment, in Rectangle rectangle)
    {
        // Takes the orientation of corner 0 from RectOrientationTo and returns true as soon as
        // another corner differs from it; false means all four corners share one orientation.
        Orientation orientation = GeometryHelpers.RectOrientationTo(segment, Rectangle.CornerOf(in rectangle, 0));
        if (GeometryHelpers.RectOrientationTo(segment, Rectangle.CornerOf(in rectangle, 1)) != orientation)
        {
            return true;
        }
        if (GeometryHelpers.RectOrientationTo(segment, Rectangle.CornerOf(in rectangle, 2)) != orientation)
        {
            return true;
        }
        return GeometryHelpers.RectOrientationTo(segment, Rectangle.CornerOf(in rectangle, 3)) != orientation;
    }
    public static bool TriangleSidesContainPoint(in Segment segment, in Triangle triangle)
    {
        // A collinear vertex A returns true at once; otherwise the result is true when B or C
        // differs from A's orientation.
        Orientation orientation = GeometryHelpers.RectOrientationTo(segment, triangle.A);
        if (orientation == Orientation.Collinear)
        {
            return true;
        }
        if (GeometryHelpers.RectOrientationTo(segment, triangle.B) != orientation)
        {
            return true;
        }
        return GeometryHelpers.RectOrientationTo(segment, triangle.C) != orientation;
    }
    public static bool QuadSidesContainPoint(in Segment segment, in Quad quad)
    {
        // Quad counterpart of TriangleSidesContainPoint, comparing B, C and D with A.
        Orientation orientation = GeometryHelpers.RectOrientationTo(segment, quad.A);
        if (orientation == Orientation.Collinear)
        {
            return true;
        }
        if (GeometryHelpers.RectOrientationTo(segment, quad.B) != orientation)
        {
            return true;
        }
        if (GeometryHelpers.RectOrientationTo(segment, quad.C) != orientation)
        {
            return true;
        }
        return GeometryHelpers.RectOrientationTo(segment, quad.D) != orientation;
    }
    public static bool SegmentIntersectsCircle(in Segment segment, in Circle circle)
    {
        // Moves the circle centre to the origin. The cross product x1*y2 − x2*y1 then equals the
        // segment length times the distance from the centre to the line through the segment. With
        // SquaredDistance supplying the squared length, the comparison tests that distance against
        // the radius with no square root, treating the segment as an infinite line. Example:
        // centre (0,0), radius 1, segment (−2,1)–(2,1) gives cross −4 and length squared 16, and
        // 1·16 ≥ 16 returns true.
        double x1 = segment.X1 - circle.CenterX;
        double y1 = segment.Y1 - circle.CenterY;
        double x2 = segment.X2 - circle.CenterX;
        double y2 = segment.Y2 - circle.CenterY;
        return circle.Radius * circle.Radius * GeometryHelpers.SquaredDistance(x1, y1, x2, y2) >= MathUtil.Square(x1 * y2 - x2 * y1);
    }
    public static bool LineIntersectsPolygon(in Bounds2D line, in Rectangle rectangle)
    {
        // An origin that IsWithinSegmentSpan accepts for rectangle returns true before any
        // direction test.
        if (GeometryHelpers.IsWithinSegmentSpan(line.OriginX, line.OriginY, rectangle))
        {
            return true;
        }
        Segment lineSegment = GeometryHelpers.BoundsToRect(line);
        // If all four corners share one orientation against the line through the ray, the ray
        // cannot reach the rectangle.
        if (!Intersections.PolygonContainsPoint2(lineSegment, rectangle))
        {
            return false;
        }
        // The remaining tests reject rays that point away on an axis where the origin is already
        // past the rectangle. Example: origin (5,0) with direction (1,0) against rectangle
        // (0,−1)–(2,1) has DirectionX ≥ 0 and 5 > 2, so false. A zero direction component triggers
        // both tests on its axis.
        if (line.DirectionX >= 0.0 && line.OriginX > rectangle.Max.X)
        {
            return false;
        }
        if (line.DirectionX <= 0.0 && line.OriginX < rectangle.Min.X)
        {
            return false;
        }
        if (line.DirectionY >= 0.0 && line.OriginY > rectangle.Max.Y)
        {
            return false;
        }
        if (line.DirectionY <= 0.0 && line.OriginY < rectangle.Min.Y)
        {
            return false;
        }
        return true;
    }
    public static bool LineIntersectsTriangle(in Bounds2D line, in Triangle triangle)
    {
        // SegmentsStraddleTriangle is applied to the ray origin first; failing that, each triangle
        // edge goes to SegmentIntersectsLine with the Bounds2D.
        if (GeometryHelpers.SegmentsStraddleTriangle(line.OriginX, line.OriginY, triangle))
        {
            return true;
        }
        return SegmentIntersectsLine(Triangle.EdgeOf(in triangle, 0), line) || SegmentIntersectsLine(Triangle.EdgeOf(in triangle, 1), line) || SegmentIntersectsLine(Triangle.EdgeOf(in triangle, 2), line);
    }
    public static bool LineIntersectsQuad(in Bounds2D line, in Quad quad)
    {
        // Quad counterpart of LineIntersectsTriangle, using FiveSegmentOrientationTestQuad on the
        // origin.
        if (GeometryHelpers.FiveSegmentOrientationTestQuad(line.OriginX, line.OriginY, quad))
        {
            return true;
        }
        return SegmentIntersectsLine(Quad.EdgeOf(in quad, 0), line) || SegmentIntersectsLine(Quad.EdgeOf(in quad, 1), line) || SegmentIntersectsLine(Quad.EdgeOf(in quad, 2), line) || SegmentIntersectsLine(Quad.EdgeOf(in quad, 3), line);
    }
    public static bool LineTouchesCircle(in Bounds2D line, in Circle circle)
    {
        // dx, dy is the origin relative to the centre. offset is its squared distance minus r², at
        // most zero within MathUtil tolerance when the origin is inside or on the circle.
        double dx = line.OriginX - circle.CenterX;
        double dy = line.OriginY - circle.CenterY;
        double offset = dx * dx + dy * dy - circle.Radius * circle.Radius;
        if (MathUtil.IsLessOrEqual(offset, 0.0))
        {
            return true;
        }
        // projection is the dot product of that offset with the direction. Zero or positive means
        // the distance to the centre never shrinks along the ray, and the origin is outside, so
        // false.
        double projection = dx * line.DirectionX + dy * line.DirectionY;
        if (MathUtil.IsGreaterOrEqual(projection, 0.0))
        {
            return false;
        }
        // For a unit-length direction this is the discriminant of |O + tD − C|² = r², b² ≥ c.
        // Example: centre (0,0), radius 1, origin (3,0.5), direction (−1,0) gives offset 8.25 and
        // projection −3, and 9 ≥ 8.25 returns true.
        return MathUtil.IsGreaterOrEqual(projection * projection, offset);
    }
    public static bool RectanglesOverlap(double minX1, double minY1, double maxX1, double maxY1, double minX2, double minY2, double maxX2, double maxY2)
    {
        // When box 1 contains box 2, or box 2 contains box 1, false is returned before the overlap
        // test, so only partial overlap or touching gives true; (0,0,4,4) with (1,1,2,2) returns
        // false.
        if (minX1 <= minX2 && maxX1 >= maxX2 && minY1 <= minY2 && maxY1 >= maxY2)
        {
            return false;
        }
        if (minX2 <= minX1 && maxX2 >= maxX1 && minY2 <= minY1 && maxY2 >= maxY1)
        {
            return false;
        }
        // Closed-interval test on both axes, so boxes sharing only an edge or corner count.
        if (minX1 <= maxX2 && maxX1 >= minX2 && minY1 <= maxY2)
        {
            return maxY1 >= minY2;
        }
        return false;
    }
    public static bool RectanglesOverlapBounds(in Rectangle first, in Rectangle second)
    {
        return Intersections.RectanglesOverlap(first.MinX, first.MinY, first.MaxX, first.MaxY, second.MinX, second.MinY, second.MaxX, second.MaxY);
    }
    public static bool IntervalsOverlap(double minX1, double minY1, double maxX1, double maxY1, double minX2, double minY2, double maxX2, double maxY2)
    {
        // The same closed-interval test with no containment exclusion, so nested and touching
        // boxes return true.
        if (minX1 <= maxX2 && maxX1 >= minX2 && minY1 <= maxY2)
        {
            return maxY1 >= minY2;
        }
        return false;
    }
    public static bool RectangleBoundsOverlap(in Rectangle first, in Rectangle second)
    {
        // Unpacks both rectangles for IntervalsOverlap.
        return Intersections.IntervalsOverlap(first.MinX, first.MinY, first.MaxX, first.MaxY, second.MinX, second.MinY, second.MaxX, second.MaxY);
    }
    public static bool RectangleTouchesTriangle(in Rectangle rectangle, in Triangle triangle)
    {
        // True as soon as PolygonContainsSegment accepts one triangle edge, tried in order 0, 1,
        // 2.
        return Intersections.PolygonContainsSegment(Triangle.EdgeOf(in triangle, 0), rectangle) || Intersections.PolygonContainsSegment(Triangle.EdgeOf(in triangle, 1), rectangle) || Intersections.PolygonContainsSegment(Triangle.EdgeOf(in triangle, 2), rectangle);
    }
    public static bool TriangleTouchesRectangle(in Rectangle rectangle, in Triangle triangle)
    {
        // Edge tests through PolygonContainsPoint come first. When none fires, the rectangle's Min
        // corner is tested against the triangle with SegmentsStraddleTriangleOf.
        if (Intersections.PolygonContainsPoint(Triangle.EdgeOf(in triangle, 0), rectangle) || Intersections.PolygonContainsPoint(Triangle.EdgeOf(in triangle, 1), rectangle) || Intersections.PolygonContainsPoint(Triangle.EdgeOf(in triangle, 2), rectangle))
        {
            return true;
        }
        return GeometryHelpers.SegmentsStraddleTriangleOf(rectangle.Min, triangle);
    }
    public static bool RectangleTouchesQuad(in Rectangle rectangle, in Quad quad)
    {
        // Quad counterpart of RectangleTouchesTriangle, over edges 0 to 3.
        return Intersections.PolygonContainsSegment(Quad.EdgeOf(in quad, 0), rectangle) || Intersections.PolygonContainsSegment(Quad.EdgeOf(in quad, 1), rectangle) || Intersections.PolygonContainsSegment(Quad.EdgeOf(in quad, 2), rectangle) || Intersections.PolygonContainsSegment(Quad.EdgeOf(in quad, 3), rectangle);
    }
    public static bool QuadTouchesRectangle(in Rectangle rectangle, in Quad quad)
    {
        // Quad counterpart of TriangleTouchesRectangle, ending with
        // FiveSegmentOrientationTestQuadOf on the rectangle's Min corner.
        if (Intersections.PolygonContainsPoint(Quad.EdgeOf(in quad, 0), rectangle) || Intersections.PolygonContainsPoint(Quad.EdgeOf(in quad, 1), rectangle) || Intersections.PolygonContainsPoint(Quad.EdgeOf(in quad, 2), rectangle) || Intersections.PolygonContainsPoint(Quad.EdgeOf(in quad, 3), rectangle))
        {
            return true;
        }
        return GeometryHelpers.FiveSegmentOrientationTestQuadOf(rectangle.Min, quad);
    }
    public static bool RectangleCornerInCircle(in Rectangle rectangle, in Circle circle)
    {
        // Stops at the first rectangle edge that CircleContainsPoint accepts.
        for (int index = 0; index < 4; index++)
        {
            Segment edge = Rectangle.EdgeOf(in rectangle, index);
            if (Intersections.CircleContainsPoint(edge, circle))
            {
                return true;
            }
        }
        return false;
    }
    public static bool CircleOverlapsRectangle(in Rectangle rectangle, in Circle circle)
    {
        // A centre inside the rectangle per IsWithinSegmentSpan is enough. Otherwise the rectangle
        // point nearest the centre must lie within the radius.
        if (GeometryHelpers.IsWithinSegmentSpan(circle.CenterX, circle.CenterY, rectangle))
        {
            return true;
        }
        Point nearest = GeometryHelpers.NearestPointInSegmentBounds(rectangle, circle.CenterX, circle.CenterY);
        return GeometryHelpers.IsPointWithinRadius(nearest, circle);
    }
    public static bool TriangleEdgesIntersect(in Triangle first, in Triangle second)
    {
        // True at the first edge pair that SegmentsOverlap accepts; no containment check follows.
        foreach (Segment edge in first.Edges)
        {
            foreach (Segment other in second.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static bool TrianglesOverlap(in Triangle first, in Triangle second)
    {
        // After the edge pairs, the A vertex of each triangle goes to SegmentsStraddleTriangleOf
        // against the other. With no edges meeting, one vertex of each is enough to decide whether
        // one triangle sits inside the other.
        foreach (Segment edge in first.Edges)
        {
            foreach (Segment other in second.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return GeometryHelpers.SegmentsStraddleTriangleOf(first.A, second) || GeometryHelpers.SegmentsStraddleTriangleOf(second.A, first);
    }
    public static bool TriangleQuadEdgesIntersect(in Triangle triangle, in Quad quad)
    {
        // Triangle-against-quad edge pairs only, stopping at the first overlap.
        foreach (Segment edge in triangle.Edges)
        {
            foreach (Segment other in quad.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static bool TriangleQuadOverlap(in Triangle triangle, in Quad quad)
    {
        // Same edge pairs, then triangle.A is tested against the quad and quad.A against the
        // triangle.
        foreach (Segment edge in triangle.Edges)
        {
            foreach (Segment other in quad.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return GeometryHelpers.FiveSegmentOrientationTestQuadOf(triangle.A, quad) || GeometryHelpers.SegmentsStraddleTriangleOf(quad.A, triangle);
    }
    public static bool TriangleTouchesCircle(in Triangle triangle, in Circle circle)
    {
        // True when CircleContainsPoint accepts any of the three edges.
        return Intersections.CircleContainsPoint(Triangle.EdgeOf(in triangle, 0), circle) || Intersections.CircleContainsPoint(Triangle.EdgeOf(in triangle, 1), circle) || Intersections.CircleContainsPoint(Triangle.EdgeOf(in triangle, 2), circle);
    }
    public static bool TriangleOverlapsCircle(in Triangle triangle, in Circle circle)
    {
        // Edge tests first. Then a vertex A within the radius, or a circle centre accepted by
        // SegmentsStraddleTriangle, covers a shape lying wholly inside the other.
        if (Intersections.TriangleTouchesCircle(triangle, circle))
        {
            return true;
        }
        return GeometryHelpers.IsPointWithinRadius(triangle.A, circle) || GeometryHelpers.SegmentsStraddleTriangle(circle.CenterX, circle.CenterY, triangle);
    }
    public static bool QuadEdgesIntersect(in Quad first, in Quad second)
    {
        // Quad edge pairs only, stopping at the first overlap.
        foreach (Segment edge in first.Edges)
        {
            foreach (Segment other in second.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static bool QuadsOverlap(in Quad first, in Quad second)
    {
        // Same edge pairs, then each quad's A vertex is tested against the other quad with
        // FiveSegmentOrientationTestQuadOf.
        foreach (Segment edge in first.Edges)
        {
            foreach (Segment other in second.Edges)
            {
                if (Intersections.SegmentsOverlap(edge, other))
                {
                    return true;
                }
            }
        }
        return GeometryHelpers.FiveSegmentOrientationTestQuadOf(first.A, second) || GeometryHelpers.FiveSegmentOrientationTestQuadOf(second.A, first);
    }
    public static bool QuadTouchesCircle(in Quad quad, in Circle circle)
    {
        // True when CircleContainsPoint accepts any of the four edges.
        return Intersections.CircleContainsPoint(Quad.EdgeOf(in quad, 0), circle) || Intersections.CircleContainsPoint(Quad.EdgeOf(in quad, 1), circle) || Intersections.CircleContainsPoint(Quad.EdgeOf(in quad, 2), circle) || Intersections.CircleContainsPoint(Quad.EdgeOf(in quad, 3), circle);
    }
    public static bool QuadOverlapsCircle(in Quad quad, in Circle circle)
    {
        // Quad counterpart of TriangleOverlapsCircle, using FiveSegmentOrientationTestQuad for the
        // centre.
        if (Intersections.QuadTouchesCircle(quad, circle))
        {
            return true;
        }
        return GeometryHelpers.IsPointWithinRadius(quad.A, circle) || GeometryHelpers.FiveSegmentOrientationTestQuad(circle.CenterX, circle.CenterY, quad);
    }
    public static bool CirclesIntersect(in Circle first, in Circle second)
    {
        // Reuses the along and half-chord terms of IntersectCircles and returns true only when the
        // squared half-chord is clearly positive, so tangent, apart and nested circles give false.
        // Radii 5 at distance 6 give 25 − 9 = 16, so true; at distance 10 along is 5 and the value
        // is 0, so false.
        double distance = GeometryHelpers.Distance(first.CenterX, first.CenterY, second.CenterX, second.CenterY);
        double firstRadiusSquared = first.Radius * first.Radius;
        double along = (distance * distance - second.Radius * second.Radius + firstRadiusSquared) / (2.0 * distance);
        double heightSquared = firstRadiusSquared - along * along;
        return !MathUtil.IsZero(heightSquared) && heightSquared > 0.0;
    }
    public static bool CirclesOverlap(in Circle first, in Circle second)
    {
        // Compares squares, so no root is taken. Touching, crossing and containment all count;
        // radii 1 and 2 with centres 3 apart give 9 ≤ 9, so true.
        double distanceSquared = GeometryHelpers.SquaredDistance(first.CenterX, first.CenterY, second.CenterX, second.CenterY);
        return distanceSquared <= MathUtil.Square(first.Radius + second.Radius);
    }
}
