/*
 * Static 2D geometry routines over Point, Segment, Rectangle, Triangle, Quad, Circle, Arc2D and
 * polygon lists: convex hulls, reduction of a point set to four corners, areas and centroids,
 * nearest points, distances, orientation and containment tests, and conversions between shape
 * types. Most public members are thin overloads that unpack their shape or point arguments into
 * raw coordinates and forward to one coordinate-based core method, so a change to a core method
 * changes every overload that reaches it. ToQuad and ReduceToQuad first build a hull with the
 * monotone chain, then either search for the minimum-area rotated box or merge hull vertices until
 * four remain. The class keeps no state between calls; the hull routine sorts the list it receives
 * in place, and each caller in this class passes it a fresh ToList copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Msf.Geometry;

public static partial class GeometryHelpers
{
    /// <summary>
    /// Returns the input as a list when it has three points or fewer, so such inputs come back in
    /// their original order with any duplicate or collinear points kept; larger inputs go through
    /// the monotone chain and lose interior points and points lying on hull edges. Example: three
    /// points give those same three points, while the four corners of a square plus its center give
    /// only the four corners.
    /// </summary>
    public static IList<Point> HullOfPoints(IEnumerable<Point> points)
    {
        // Copying first means the sort inside the hull routine reorders this private list rather
        // than the caller's data, and the sequence is enumerated only once.
        var pointsList = points.ToList();

        IList<Point> hull = pointsList;
        if (pointsList.Count > 3)
        {
            hull = ConvexHullMonotoneChain(pointsList);
        }
        return hull;
    }

    /// <summary>
    /// Builds the hull of the points and hands it to GetMinOrientedBoundingBox, so the result is
    /// the smallest-area rotated rectangle around the points. The exception is a hull of exactly
    /// four vertices, which is returned as those four vertices rather than as a rectangle.
    /// </summary>
    public static Quad ToQuad(IEnumerable<Point> points)
    {
        var hull = ConvexHullMonotoneChain(points.ToList());
        return GetMinOrientedBoundingBox(hull);
    }

    /// <summary>
    /// Shrinks the convex hull to four corners by repeatedly merging two neighbouring vertices into
    /// one. For each vertex b with next vertex c, the edge entering b and the edge leaving c are
    /// extended as lines until they meet, and the pair b, c is replaced by that meeting point. Each
    /// round picks the pair whose added triangle (b, meeting point, c) has the least area, so the
    /// quadrilateral grows as little as possible beyond the hull.
    /// </summary>
    public static Quad ReduceToQuad(IEnumerable<Point> points)
    {
        // ToList gives a mutable copy of the hull, since vertices are overwritten and removed in
        // place below.
        List<Point> list = ConvexHullMonotoneChain(points.ToList()).ToList();

        const int targetCount = 4;
        // At four or fewer hull vertices nothing needs merging; four vertices come back unchanged,
        // and fewer go through the oriented-box search instead.
        if (list.Count <= targetCount) return GetMinOrientedBoundingBox(list);

        while (true)
        {
            // replacement, minArea and removeIndex track the best merge found in this pass;
            // removeIndex still being -1 after the pass means no edge pair produced a meeting
            // point.
            Point replacement = Point.Zero;
            double minArea = double.MaxValue;
            int removeIndex = -1;
            // prev starts at the last index so the first window, i = 0, uses the closing edge from
            // the last vertex to the first.
            int prev = list.Count - 1;
            for (int i = 0; i < list.Count; i++)
            {
                // a-b is the edge entering b and c-d the edge leaving c; the modulo wraps c and d
                // past the end, so with five vertices and i = 4, c is index 0 and d is index 1.
                Point a = list[prev];
                Point b = list[i];
                Point c = list[(i + 1) % list.Count];
                Point d = list[(i + 2) % list.Count];

                // Edge pairs for which the intersection call reports no point are skipped and can
                // never be chosen for a merge.
                if (Intersections.IntersectLinesPoints(in a, in b, in c, in d, out Point result))
                {
                    // The triangle between b, the meeting point and c is exactly the area added to
                    // the polygon when b and c are replaced by the single meeting point.
                    double area = TriangleArea(in b, in result, in c);
                    // Strict comparison keeps the first vertex found when two merges add equal
                    // area.
                    if (minArea > area)
                    {
                        minArea = area;
                        removeIndex = i;
                        replacement = result;
                    }
                }
                // Advancing prev here keeps it one index behind i for the next window.
                prev = i;
            }

            // When no edge pair meets, the loop cannot shrink further; the current polygon, which
            // still has more than four vertices at this point, is handed to the oriented-box
            // search instead.
            if (removeIndex == -1) return GetMinOrientedBoundingBox(list);
            // Writing the meeting point over b and then removing the entry after it leaves a
            // single vertex where b and c were, so the count drops by exactly one per pass.
            list[removeIndex] = replacement;
            // The modulo uses the count before removal; when b is the last entry, c is entry 0 and
            // that entry is the one removed.
            list.RemoveAt((removeIndex + 1) % list.Count);
            // The count starts above four and falls by exactly one each pass, so this test stops
            // the loop with exactly four vertices.
            if (list.Count == targetCount) break;
        }

        // The four remaining vertices keep the hull's order, so the quad's corners run around the
        // outline in sequence.
        return new Quad(list[0], list[1], list[2], list[3]);
    }

    /// <summary>
    /// Finds the smallest-area rectangle around a convex hull by trying one rotation per hull edge.
    /// Each candidate rotates every hull point so that edge lies parallel to the x axis, grows an
    /// axis-aligned box around the rotated points and keeps the box with least area. The winning
    /// box's corners are then turned back into the original frame. A hull of exactly four points
    /// skips the search and is returned unchanged as a quad.
    /// </summary>
    private static Quad GetMinOrientedBoundingBox(IList<Point> hull)
    {
        const int targetCount = 4;
        if (hull.Count == targetCount)
        {
            return new Quad(hull[0], hull[1], hull[2], hull[3]);
        }

        // One direction per edge, from hull[j] to the previous vertex hull[k], stored with its
        // angle negated so that rotating by it brings that edge parallel to the x axis.
        var directions = new List<Direction2D>();
        int k = hull.Count - 1;
        for (int j = 0; j < hull.Count; j++)
        {
            Direction2D edge = Direction2D.FromVector(hull[k].X - hull[j].X, hull[k].Y - hull[j].Y);
            // All directions are collected before the search so that equal ones can be dropped by
            // Distinct below.
            directions.Add(Direction2D.FromRadians(-edge.Radians).Normalized);
            k = j;
        }

        double minArea = double.MaxValue;
        Rectangle best = Rectangle.Zero;
        Direction2D bestDirection = Angles.Zero;
        // Directions that compare equal are tried only once.
        foreach (Direction2D direction in directions.Distinct())
        {
            Rectangle box = Rectangle.Unit;
            double sin = direction.Sin;
            double cos = direction.Cos;
            foreach (Point point in hull)
            {
                // Rotation by the direction's angle: x' = x cos - y sin, y' = x sin + y cos. For a
                // direction of -90 degrees (sin -1, cos 0), the point (1, 0) maps to (0, -1).
                Point rotated = new Point(point.X * cos - point.Y * sin, point.Y * cos + point.X * sin);
                box.IncludePoint(in rotated);
            }
            // Strict comparison keeps the first direction when two boxes have the same area.
            if (minArea > box.Area)
            {
                minArea = box.Area;
                best = box;
                bestDirection = direction;
            }
        }
        // Negating again restores the edge's own angle, the inverse of the rotation used to build
        // the box, so the corners turned below land back around the input points.
        bestDirection = Direction2D.FromRadians(-bestDirection.Radians);

        Point c0 = best.Corner(0);
        Point v0 = GeometryTransforms.TurnPointBy(in c0, bestDirection);
        Point c1 = best.Corner(1);
        Point v1 = GeometryTransforms.TurnPointBy(in c1, bestDirection);
        Point c2 = best.Corner(2);
        Point v2 = GeometryTransforms.TurnPointBy(in c2, bestDirection);
        Point c3 = best.Corner(3);
        Point v3 = GeometryTransforms.TurnPointBy(in c3, bestDirection);
        return new Quad(in v0, in v1, in v2, in v3);
    }

    /// <summary>
    /// Andrew's monotone chain: sorts the points by X then Y, builds the lower hull left to right
    /// and the upper hull right to left, and pops any point that does not make a strict left turn
    /// (CrossProduct &lt;= 0). Points lying on a hull edge are dropped, and the hull is returned
    /// counterclockwise in Orientation's sense, starting at the smallest point. Example: (0,1),
    /// (1,1), (0,0), (1,0) come back as (0,0), (1,0), (1,1), (0,1). Collinear input such as (0,0),
    /// (1,0), (2,0) gives only the two end points.
    /// </summary>
    private static IList<Point> ConvexHullMonotoneChain(List<Point> points)
    {
        var n = points.Count;
        if (n > 1)
        {
            // Sorting by X, with ties broken by Y, gives the monotone order that both chains rely
            // on.
            points.Sort((lhs, rhs) =>
        {
            if (lhs.X != rhs.X) return lhs.X.CompareTo(rhs.X);
            return lhs.Y.CompareTo(rhs.Y);
        });
            var k = 0;
            // Each point is pushed at most once per chain, so 2n slots cover both chains; k is the
            // stack height shared by the two passes.
            var H = new Point[2 * n];

            // Build the lower hull
            for (var i = 0; i < n; ++i)
            {
                while (k >= 2 && CrossProduct(in H[k - 2], in H[k - 1], points[i]) <= 0) --k;
                // The pop loop above removes the top point while it, the point below it and the
                // new point make a clockwise or straight turn, so the lower chain keeps only
                // strict left turns.
                H[k++] = points[i];
            }

            // Build upper hull
            var t = k + 1;
            // The upper chain starts at n - 2 because the rightmost point already ends the lower
            // chain, and t = k + 1 stops the pops from reaching into the lower chain. The last
            // point pushed is the first sorted point again, which is why only k - 1 entries are
            // kept when the result is built.
            for (var i = n - 2; i >= 0; --i)
            {
                while (k >= t && CrossProduct(in H[k - 2], in H[k - 1], points[i]) <= 0) k--;
                H[k++] = points[i];
            }
            //Resize the array to desired size

            return H.Take(k - 1).ToList();
        }
        // With zero or one point there is nothing to sort or pop, and the caller gets the same
        // list object back.
        return points;
    }

    /// <summary>
    /// Returns the length of the hypotenuse.
    /// </summary>
    public static double Hypot(double x, double y)
    {
        return Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// This method gets the length squared. Use this to compare one length to another.
    /// </summary>
    public static double SquaredLength(double x, double y)
    {
        return x * x + y * y;
    }

    /// <summary>
    /// Moves (x, y) by distance along the direction's cosine and sine; a negative distance moves
    /// the opposite way. Example: from (1, 1) at 90 degrees (cos 0, sin 1) with distance 2 gives
    /// (1, 3).
    /// </summary>
    public static Point OffsetPoint(double x, double y, Direction2D direction, double distance)
    {
        return new Point(x + direction.Cos * distance, y + direction.Sin * distance);
    }

    public static Point OffsetPointFrom(in Point point, Direction2D direction, double distance)
    {
        return OffsetPoint(point.X, point.Y, direction, distance);
    }

    public static Point MidpointOfCoords(double ax, double ay, double bx, double by)
    {
        return new Point((ax + bx) / 2, (ay + by) / 2);
    }

    public static Point Midpoint(in Point a, in Point b)
    {
        return MidpointOfCoords(a.X, a.Y, b.X, b.Y);
    }

    /// <summary>
    /// Each axis is interpolated separately through MathUtil.Lerp with the same amount, so the
    /// result moves along the straight line from a to b.
    /// </summary>
    public static Point LerpPoint(double ax, double ay, double bx, double by, double amount)
    {
        return new Point(MathUtil.Lerp(ax, bx, amount), MathUtil.Lerp(ay, by, amount));
    }

    public static Point LerpPointBetween(in Point a, in Point b, double amount)
    {
        return LerpPoint(a.X, a.Y, b.X, b.Y, amount);
    }

    /// <summary>
    /// Returns the position of (x, y) along the segment measured on one axis only, the one over
    /// which the segment spans more; the other coordinate of the point is ignored. Example: from
    /// (0,0) to (10,2) the X span 10 beats the Y span 2, so the point (5, 7) gives InverseLerp(0,
    /// 10, 5).
    /// </summary>
    public static double DominantAxisParam(double x1, double y1, double x2, double y2, double x, double y)
    {
        // The negated greater-than sends equal spans, and NaN spans, to the Y axis.
        if (!(Math.Abs(x2 - x1) > Math.Abs(y2 - y1)))
        {
            return MathUtil.InverseLerp(y1, y2, y);
        }
        return MathUtil.InverseLerp(x1, x2, x);
    }

    public static double DominantAxisParamOf(in Point a, in Point b, in Point point)
    {
        return DominantAxisParam(a.X, a.Y, b.X, b.Y, point.X, point.Y);
    }

    /// <summary>
    /// Converts the distance into a fraction of the segment length and interpolates. Example: for
    /// (0,0) to (3,4) and distance 2.5 the fraction is 2.5 / 5 = 0.5, and the result comes from
    /// LerpPoint at 0.5.
    /// </summary>
    public static Point PointAtDistance(double x1, double y1, double x2, double y2, double distance)
    {
        double length = Distance(x1, y1, x2, y2);
        // A zero-length segment would divide by zero, so it returns the start point instead.
        if (length != 0)
        {
            return LerpPoint(x1, y1, x2, y2, distance / length);
        }
        return new Point(x1, y1);
    }

    public static Point PointAtDistanceBetween(in Point a, in Point b, double distance)
    {
        return PointAtDistance(a.X, a.Y, b.X, b.Y, distance);
    }

    /// <summary>
    /// The segment's first endpoint is the start the distance is measured from.
    /// </summary>
    public static Point PointAtDistanceInBox(in Segment segment, double distance)
    {
        return PointAtDistance(segment.X1, segment.Y1, segment.X2, segment.Y2, distance);
    }

    /// <summary>
    /// Finds the X at which the line through the two points reaches the given Y. Example: for (0,0)
    /// and (4,2) with y = 1, the ratio (4 - 0) / (2 - 0) = 2 times (1 - 0) gives x = 2.
    /// </summary>
    public static double InterpolateY(double x1, double y1, double x2, double y2, double y)
    {
        // Endpoint matches are checked first, within MathUtil.AreEqual, so a Y equal to y1 returns
        // x1 exactly without rounding error.
        if (MathUtil.AreEqual(y1, y)) return x1;
        // A horizontal segment has no single answer; it returns x2 rather than dividing by a zero
        // Y difference.
        if (MathUtil.AreEqual(y2, y) || MathUtil.AreEqual(y1, y2)) return x2;
        return (x2 - x1) / (y2 - y1) * (y - y1) + x1;
    }

    public static double InterpolateYBetween(in Point a, in Point b, double y)
    {
        return InterpolateY(a.X, a.Y, b.X, b.Y, y);
    }

    public static double InterpolateYInBox(in Segment segment, double y)
    {
        return InterpolateY(segment.X1, segment.Y1, segment.X2, segment.Y2, y);
    }

    /// <summary>
    /// Mirror of InterpolateY with the axes swapped: finds Y at the given X. For (0,0) and (4,2)
    /// with x = 2 it returns 2 / 4 times 2 = 1; a vertical segment returns y2.
    /// </summary>
    public static double InterpolateX(double x1, double y1, double x2, double y2, double x)
    {
        if (MathUtil.AreEqual(x1, x)) return y1;
        if (MathUtil.AreEqual(x2, x) || MathUtil.AreEqual(x1, x2)) return y2;
        return (y2 - y1) / (x2 - x1) * (x - x1) + y1;
    }

    public static double InterpolateXBetween(in Point a, in Point b, double x)
    {
        return InterpolateX(a.X, a.Y, b.X, b.Y, x);
    }

    public static double InterpolateXInBox(in Segment segment, double x)
    {
        return InterpolateX(segment.X1, segment.Y1, segment.X2, segment.Y2, x);
    }

    /// <summary>
    /// Removes amount from the segment's length, half at each end, and writes the new endpoints
    /// back through the ref parameters. Example: (0,0) to (10,0) with amount 4 gives s = 4 / 20 =
    /// 0.2, a shift of 2 along X, and the segment (2,0) to (8,0).
    /// </summary>
    public static void ShortenSegmentInPlace(ref double ax, ref double ay, ref double bx, ref double by, double amount)
    {
        double length = Distance(ax, ay, bx, by);
        // When the amount exceeds the length, both ends collapse onto the midpoint rather than
        // crossing over each other.
        if (length < amount)
        {
            Point middle = MidpointOfCoords(ax, ay, bx, by);
            ax = bx = middle.X;
            ay = by = middle.Y;
            return;
        }
        // s is the fraction of the direction vector removed from each end: half the amount divided
        // by the length.
        double s = amount / (2 * length);
        double width = s * (bx - ax);
        double height = s * (by - ay);
        ax = ax + width;
        ay = ay + height;
        bx = bx - width;
        by = by - height;
    }

    /// <summary>
    /// Copies the endpoints into locals because fields of an in parameter cannot be passed by ref,
    /// then builds a new Segment from the shortened values.
    /// </summary>
    public static Segment ShortenBox(in Segment line, double amount)
    {
        double ax = line.X1;
        double ay = line.Y1;
        double bx = line.X2;
        double by = line.Y2;
        ShortenSegmentInPlace(ref ax, ref ay, ref bx, ref by, amount);
        return new Segment(ax, ay, bx, by);
    }

    /// <summary>
    /// Lengthens the segment by amount in total, half at each end, by scaling both endpoints away
    /// from the midpoint. Example: (0,0) to (10,0) with amount 4 gives s = 14 / 10 = 1.4 about the
    /// midpoint (5,0), so the ends move to (-2,0) and (12,0).
    /// </summary>
    public static void ExpandSegmentInPlace(ref double ax, ref double ay, ref double bx, ref double by, double amount)
    {
        Point middle = MidpointOfCoords(ax, ay, bx, by);
        double hypotenuse = Distance(ax, ay, bx, by);
        // s is the ratio of the new length to the old one; a negative amount makes it smaller than
        // 1 and shrinks the segment.
        double s = (amount + hypotenuse) / hypotenuse;
        ax = middle.X + s * (ax - middle.X);
        ay = middle.Y + s * (ay - middle.Y);
        bx = middle.X + s * (bx - middle.X);
        by = middle.Y + s * (by - middle.Y);
    }

    public static Segment ExpandBox(in Segment line, double amount)
    {
        double ax = line.X1;
        double ay = line.Y1;
        double bx = line.X2;
        double by = line.Y2;
        ExpandSegmentInPlace(ref ax, ref ay, ref bx, ref by, amount);
        return new Segment(ax, ay, bx, by);
    }

    /// <summary>
    /// Shoelace formula for three vertices, made positive so the vertex order does not matter.
    /// Example: (0,0), (4,0), (0,3) gives |4 * 3| / 2 = 6.
    /// </summary>
    public static double TriangleArea(in Point a, in Point b, in Point c)
    {
        return Math.Abs((a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y)) / 2);
    }

    /// <summary>
    /// Shoelace area for the vertices in the order a, b, c, d, with each vertex's X multiplied by
    /// the Y difference of its two neighbours. For the unit square (0,0), (1,0), (1,1), (0,1) the
    /// sum is 2 and the area 1. The absolute value removes the sign of the winding.
    /// </summary>
    public static double QuadArea(in Point a, in Point b, in Point c, in Point d)
    {
        return Math.Abs((a.X * (b.Y - d.Y) + b.X * (c.Y - a.Y) + c.X * (d.Y - b.Y) + d.X * (a.Y - c.Y)) / 2);
    }

    /// <summary>
    /// Shoelace sum over every edge, including the closing edge from the last vertex back to the
    /// first, which the loop handles first (i = last, j = 0). The result is positive whatever the
    /// winding.
    /// </summary>
    public static double PolygonArea(IList<Point> polygon)
    {
        // Fewer than three vertices enclose no area and return 0.
        if (polygon.Count < 3) return 0;
        double total = 0;
        for (int i = polygon.Count - 1, j = 0; j < polygon.Count; i = j, j++)
        {
            total += polygon[i].X * polygon[j].Y - polygon[i].Y * polygon[j].X;
        }
        return Math.Abs(total / 2);
    }

    /// <summary>
    /// Same shoelace sum as PolygonArea over Point3 vertices, using only X and Y; Z plays no part.
    /// </summary>
    public static double DefaultValues(IList<Point3> polygon)
    {
        if (polygon.Count < 3) return 0;
        double total = 0;
        for (int i = polygon.Count - 1, j = 0; j < polygon.Count; i = j, j++)
        {
            total += polygon[i].X * polygon[j].Y - polygon[i].Y * polygon[j].X;
        }
        return Math.Abs(total / 2);
    }

    /// <summary>
    /// Computes the point equally far from all three vertices by solving the two
    /// perpendicular-bisector equations of edges a-b and a-c. e and f are the bisector constants
    /// for those edges, and g is twice their cross product. Example: (0,0), (2,0), (0,2) gives e =
    /// 4, f = 4, g = 8 and the center (1,1).
    /// </summary>
    public static Point Circumcenter(double ax, double ay, double bx, double by, double cx, double cy)
    {
        double abx = bx - ax;
        double aby = by - ay;
        double acx = cx - ax;
        double acy = cy - ay;
        double e = abx * (ax + bx) + aby * (ay + by);
        double f = acx * (ax + cx) + acy * (ay + cy);
        double g = 2 * (abx * (cy - by) - aby * (cx - bx));
        // g is zero, within MathUtil.IsZero, when the three points are collinear or two coincide;
        // no circle passes through them, so both coordinates come back NaN.
        if (MathUtil.IsZero(g))
        {
            return new Point(double.NaN, double.NaN);
        }
        return new Point((acy * e - aby * f) / g, (abx * f - acx * e) / g);
    }

    public static Point CircumcenterOfPoints(in Point a, in Point b, in Point c)
    {
        return Circumcenter(a.X, a.Y, b.X, b.Y, c.X, c.Y);
    }

    public static Point CircumcenterOfTriangle(in Triangle triangle)
    {
        return CircumcenterOfPoints(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// This and the wrappers below start from Rectangle.Unit, pass it through the matching Fill
    /// method and return the resulting box by value.
    /// </summary>
    public static Rectangle RectToSegment(in Segment segment)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromRect(in segment, ref box);
        return box;
    }

    public static Rectangle SegmentCopy(in Rectangle rectangle)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromSegment(in rectangle, ref box);
        return box;
    }

    public static Rectangle TriangleToSegment(in Triangle triangle)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromTriangle(in triangle, ref box);
        return box;
    }

    public static Rectangle QuadToSegment(in Quad quad)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromQuad(in quad, ref box);
        return box;
    }

    public static Rectangle CircleToSegment(in Circle circle)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromCircle(in circle, ref box);
        return box;
    }

    public static Rectangle ArcToSegment(in Arc2D arc)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromArc(in arc, ref box);
        return box;
    }

    public static Rectangle PointsToSegment(IList<Point> points)
    {
        Rectangle box = Rectangle.Unit;
        FillSegmentFromPoints(points, ref box);
        return box;
    }

    /// <summary>
    /// Passes both endpoints to the box's IncludeCoordinates; because the box is a ref parameter,
    /// several Fill calls made on one box all act on that same value.
    /// </summary>
    public static void FillSegmentFromRect(in Segment segment, ref Rectangle box)
    {
        box.IncludeCoordinates(segment.X1, segment.Y1);
        box.IncludeCoordinates(segment.X2, segment.Y2);
    }

    /// <summary>
    /// Includes the rectangle's Min and Max corners.
    /// </summary>
    public static void FillSegmentFromSegment(in Rectangle rectangle, ref Rectangle box)
    {
        box.IncludeCoordinates(rectangle.MinX, rectangle.MinY);
        box.IncludeCoordinates(rectangle.MaxX, rectangle.MaxY);
    }

    public static void FillSegmentFromTriangle(in Triangle triangle, ref Rectangle box)
    {
        box.IncludePoint(in triangle.A);
        box.IncludePoint(in triangle.B);
        box.IncludePoint(in triangle.C);
    }

    public static void FillSegmentFromQuad(in Quad quad, ref Rectangle box)
    {
        box.IncludePoint(in quad.A);
        box.IncludePoint(in quad.B);
        box.IncludePoint(in quad.C);
        box.IncludePoint(in quad.D);
    }

    /// <summary>
    /// Includes the corners of the square around the circle, center minus and plus the radius on
    /// each axis, which spans the circle's axis-aligned extent.
    /// </summary>
    public static void FillSegmentFromCircle(in Circle circle, ref Rectangle box)
    {
        box.IncludeCoordinates(circle.CenterX - circle.Radius, circle.CenterY - circle.Radius);
        box.IncludeCoordinates(circle.CenterX + circle.Radius, circle.CenterY + circle.Radius);
    }

    /// <summary>
    /// An empty list leaves the box as it was.
    /// </summary>
    public static void FillSegmentFromPoints(IList<Point> points, ref Rectangle box)
    {
        foreach (Point point in points)
        {
            box.IncludePoint(in point);
        }
    }

    /// <summary>
    /// Centroid of the quadrilateral by the shoelace centroid formula, unrolled for four edges and
    /// starting with the closing edge from (x4, y4) to (x1, y1). Each edge adds its cross product
    /// to area, which ends as twice the signed area, and its weighted endpoint sums to the
    /// centroid, which is finally divided by 3 * area. Example: the unit square (0,0), (1,0),
    /// (1,1), (0,1) gives sums (3, 3) and area 2, so the centroid is 3 / 6 = 0.5 on each axis.
    /// </summary>
    public static Point QuadCentroid(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
    {
        double cross = x4 * y1 - y4 * x1;
        double area = cross;
        Point centroid = new Point((x4 + x1) * cross, (y4 + y1) * cross);

        cross = x1 * y2 - y1 * x2;
        area += cross;
        centroid.X += (x1 + x2) * cross;
        centroid.Y += (y1 + y2) * cross;

        cross = x2 * y3 - y2 * x3;
        area += cross;
        centroid.X += (x2 + x3) * cross;
        centroid.Y += (y2 + y3) * cross;

        cross = x3 * y4 - y3 * x4;
        area += cross;
        centroid.X += (x3 + x4) * cross;
        centroid.Y += (y3 + y4) * cross;

        // This test is exact, unlike the MathUtil.IsZero test in PolygonCentroid; only an exactly
        // zero area skips the division.
        if (area != 0)
        {
            centroid.X /= 3 * area;
            centroid.Y /= 3 * area;
        }
        return centroid;
    }

    public static Point QuadCentroidOfPoints(in Point a, in Point b, in Point c, in Point d)
    {
        return QuadCentroid(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
    }

    public static Point QuadCentroidOfQuad(in Quad quad)
    {
        return QuadCentroid(quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y);
    }

    /// <summary>
    /// General form of QuadCentroid for any vertex count: j trails i by one, so the first edge
    /// handled is the closing edge from the last vertex to the first. Fewer than three vertices
    /// return Point.NaN.
    /// </summary>
    public static Point PolygonCentroid(IList<Point> polygon)
    {
        if (polygon.Count < 3) return Point.NaN;
        Point centroid = Point.Zero;
        double area = 0;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; i++)
        {
            double cross = polygon[j].X * polygon[i].Y - polygon[j].Y * polygon[i].X;
            area += cross;
            centroid.X += (polygon[j].X + polygon[i].X) * cross;
            centroid.Y += (polygon[j].Y + polygon[i].Y) * cross;
            j = i;
        }
        // Areas within MathUtil.IsZero of zero skip the division instead of dividing by a
        // near-zero value.
        if (!MathUtil.IsZero(area))
        {
            centroid.X /= 3 * area;
            centroid.Y /= 3 * area;
        }
        return centroid;
    }

    /// <summary>
    /// Same as PolygonCentroid over Point3 vertices; only X and Y are used.
    /// </summary>
    public static Point PolygonCentroidOfVertices(IList<Point3> polygon)
    {
        if (polygon.Count < 3) return Point.NaN;
        Point centroid = Point.Zero;
        double area = 0;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; i++)
        {
            double cross = polygon[j].X * polygon[i].Y - polygon[j].Y * polygon[i].X;
            area += cross;
            centroid.X += (polygon[j].X + polygon[i].X) * cross;
            centroid.Y += (polygon[j].Y + polygon[i].Y) * cross;
            j = i;
        }
        if (!MathUtil.IsZero(area))
        {
            centroid.X /= 3 * area;
            centroid.Y /= 3 * area;
        }
        return centroid;
    }

    /// <summary>
    /// Both coordinates must match within MathUtil.AreEqual.
    /// </summary>
    public static bool PointsEqual(double x1, double y1, double x2, double y2)
    {
        return MathUtil.AreEqual(x1, x2) && MathUtil.AreEqual(y1, y2);
    }

    public static bool IsDegenerateBox(in Segment segment)
    {
        return PointsEqual(segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    /// <summary>
    /// Reports a triangle as degenerate when two vertices coincide, when the three lie within 1e-10
    /// of one line, or when one side length equals the sum of the other two within
    /// MathUtil.AreEqual, which is a second collinearity test based on lengths.
    /// </summary>
    public static bool IsDegenerateTriangle(in Triangle triangle)
    {
        if (Point.AreEqual(in triangle.A, in triangle.B) || Point.AreEqual(in triangle.A, in triangle.C) ||
            Point.AreEqual(in triangle.B, in triangle.C) ||
            AreCollinearByDistanceOf(in triangle.A, in triangle.B, in triangle.C, 1e-10))
        {
            return true;
        }
        double a = Triangle.EdgeOf(in triangle, 0).Length;
        double b = Triangle.EdgeOf(in triangle, 1).Length;
        double c = Triangle.EdgeOf(in triangle, 2).Length;
        return MathUtil.AreEqual(a, b + c) || MathUtil.AreEqual(b, a + c) || MathUtil.AreEqual(c, a + b);
    }

    /// <summary>
    /// Returns true for any of: two coincident corners, three consecutive corners within 1e-10 of a
    /// line, opposite edges A-B and C-D or A-D and B-C overlapping, or a quad that fails
    /// IsConvexQuad. A simple concave quad therefore also returns true.
    /// </summary>
    public static bool IsSelfIntersectingQuad(in Quad quad)
    {
        if (PointsEqual(quad.A.X, quad.A.Y, quad.B.X, quad.B.Y) ||
            PointsEqual(quad.A.X, quad.A.Y, quad.C.X, quad.C.Y) ||
            PointsEqual(quad.A.X, quad.A.Y, quad.D.X, quad.D.Y) ||
            PointsEqual(quad.B.X, quad.B.Y, quad.C.X, quad.C.Y) ||
            PointsEqual(quad.B.X, quad.B.Y, quad.D.X, quad.D.Y) ||
            PointsEqual(quad.C.X, quad.C.Y, quad.D.X, quad.D.Y) ||
            AreCollinearByDistanceOf(in quad.A, in quad.B, in quad.C, 1e-10) ||
            AreCollinearByDistanceOf(in quad.B, in quad.C, in quad.D, 1e-10) ||
            AreCollinearByDistanceOf(in quad.C, in quad.D, in quad.A, 1e-10) ||
            AreCollinearByDistanceOf(in quad.D, in quad.A, in quad.B, 1e-10))
        {
            return true;
        }
        if (Intersections.SegmentsOverlapPoints(in quad.A, in quad.B, in quad.C, in quad.D)) return true;
        if (Intersections.SegmentsOverlapPoints(in quad.A, in quad.D, in quad.B, in quad.C)) return true;
        return !IsConvexQuad(in quad);
    }

    /// <summary>
    /// Uses LessOrClose, so a negative radius also counts as zero.
    /// </summary>
    public static bool IsZeroRadius(in Circle circle)
    {
        return MathUtil.LessOrClose(circle.Radius, 0);
    }

    /// <summary>
    /// Checks on which side of each diagonal the next corner lies: B against A to C, C against B to
    /// D, D against C to A and A against D to B. A convex quad gives the same answer for all four,
    /// in either winding. Orientation is exact, so a corner lying exactly on a diagonal yields
    /// Collinear, which then has to match the other three.
    /// </summary>
    public static bool IsConvexQuad(in Quad quad)
    {
        Orientation orientation = OrientationOf(in quad.A, in quad.C, in quad.B);
        if (OrientationOf(in quad.B, in quad.D, in quad.C) != orientation) return false;
        if (OrientationOf(in quad.C, in quad.A, in quad.D) != orientation) return false;
        if (OrientationOf(in quad.D, in quad.B, in quad.A) != orientation) return false;
        return true;
    }

    /// <summary>
    /// Tests each pair of edges (i, i + 1) and (j, j + 1) formed by consecutive list entries, with
    /// j at least two ahead of i so neighbouring edges are not compared against each other. Returns
    /// false on the first pair that SegmentsOverlapPoints reports.
    /// </summary>
    public static bool IsSimplePolygon(IList<Point> polygon)
    {
        for (int i = 0; i < polygon.Count - 2; i++)
        {
            for (int j = i + 2; j < polygon.Count - 1; j++)
            {
                // Pairs starting at the same point, or sharing any endpoint in the check below,
                // are skipped because such edges meet at that shared vertex.
                if (Point.AreEqual(polygon[i], polygon[j])) continue;
                if (Point.AreEqual(polygon[i], polygon[j + 1]) ||
                    Point.AreEqual(polygon[i + 1], polygon[j]) ||
                    Point.AreEqual(polygon[i + 1], polygon[j + 1])) continue;
                if (Intersections.SegmentsOverlapPoints(polygon[i], polygon[i + 1], polygon[j], polygon[j + 1]))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Point3 version of IsSimplePolygon; the endpoint checks use Point3.AreEqual, while the
    /// overlap test works on each vertex's XY.
    /// </summary>
    public static bool IsSimplePolygonOfVertices(IList<Point3> polygon)
    {
        for (int i = 0; i < polygon.Count - 2; i++)
        {
            for (int j = i + 2; j < polygon.Count - 1; j++)
            {
                if (Point3.AreEqual(polygon[i], polygon[j])) continue;
                if (Point3.AreEqual(polygon[i], polygon[j + 1]) ||
                    Point3.AreEqual(polygon[i + 1], polygon[j]) ||
                    Point3.AreEqual(polygon[i + 1], polygon[j + 1])) continue;
                if (Intersections.SegmentsOverlapPoints(polygon[i].XY, polygon[i + 1].XY, polygon[j].XY, polygon[j + 1].XY))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Walks every triple of consecutive vertices, wrapping around, and requires each to turn the
    /// same way. The first loop starts at (n - 2, n - 1, 0) and skips collinear triples to find the
    /// reference turn; if every triple is collinear it returns false. The second loop then checks
    /// the remaining triples up to (n - 3, n - 2, n - 1), so a collinear vertex found after the
    /// reference turn also returns false, because Collinear differs from that turn.
    /// </summary>
    public static bool IsConvexPolygon(IList<Point> polygon)
    {
        if (polygon.Count < 3) return false;
        int next = 0;
        int current = polygon.Count - 1;
        int previous = polygon.Count - 2;
        Orientation orientation;
        while ((orientation = OrientationOf(polygon[previous], polygon[current], polygon[next])) == Msf.Geometry.Orientation.Collinear)
        {
            previous = current;
            current = next++;
            if (next >= polygon.Count) return false;
        }
        while (next < polygon.Count)
        {
            if (OrientationOf(polygon[previous], polygon[current], polygon[next]) != orientation) return false;
            previous = current;
            current = next++;
        }
        return true;
    }

    /// <summary>
    /// Point3 version of IsConvexPolygon using each vertex's XY.
    /// </summary>
    public static bool IsConvexPolygonOfVertices(IList<Point3> polygon)
    {
        if (polygon.Count < 3) return false;
        int next = 0;
        int current = polygon.Count - 1;
        int previous = polygon.Count - 2;
        Orientation orientation;
        while ((orientation = OrientationOf(polygon[previous].XY, polygon[current].XY, polygon[next].XY)) == Msf.Geometry.Orientation.Collinear)
        {
            previous = current;
            current = next++;
            if (next >= polygon.Count) return false;
        }
        while (next < polygon.Count)
        {
            if (OrientationOf(polygon[previous].XY, polygon[current].XY, polygon[next].XY) != orientation) return false;
            previous = current;
            current = next++;
        }
        return true;
    }

    /// <summary>
    /// Projects the point onto the segment and clamps the result to the nearer endpoint when the
    /// projection falls outside. dot is the projection scaled by the squared length, so it is
    /// compared with lengthSquared rather than divided first. The return value is true when the
    /// unclamped projection lies on the segment, endpoints included. Example: for (0,0) to (10,0),
    /// the point (4,3) gives (4,0) and true, while (15,3) gives (10,0) and false.
    /// </summary>
    public static bool ClosestPointOnSegment(double x1, double y1, double x2, double y2, double px, double py, out Point result)
    {
        double dx = x2 - x1;
        double dy = y2 - y1;
        double qx = px - x1;
        double qy = py - y1;
        double dot = dx * qx + dy * qy;
        // Clamped to the start; true only when the projection lands exactly on it. A zero-length
        // segment has dot 0, so it returns its start and true.
        if (dot <= 0)
        {
            result = new Point(x1, y1);
            return dot == 0;
        }
        double lengthSquared = dx * dx + dy * dy;
        // Clamped to the end; true only when the projection lands exactly on it.
        if (lengthSquared <= dot)
        {
            result = new Point(x2, y2);
            return lengthSquared == dot;
        }
        // Here 0 < t < 1, so the point lies strictly inside the segment.
        double t = dot / lengthSquared;
        result = new Point(x1 + t * dx, y1 + t * dy);
        return true;
    }

    public static bool ClosestPointOnSegmentTo(in Point a, in Point b, double px, double py, out Point result)
    {
        return ClosestPointOnSegment(a.X, a.Y, b.X, b.Y, px, py, out result);
    }

    public static bool ClosestPointOnSegmentOf(in Point a, in Point b, in Point point, out Point result)
    {
        return ClosestPointOnSegment(a.X, a.Y, b.X, b.Y, point.X, point.Y, out result);
    }

    public static bool ClosestPointOnBox(in Segment segment, double px, double py, out Point result)
    {
        return ClosestPointOnSegment(segment.X1, segment.Y1, segment.X2, segment.Y2, px, py, out result);
    }

    public static bool ClosestPointOnBoxTo(in Segment segment, in Point point, out Point result)
    {
        return ClosestPointOnSegment(segment.X1, segment.Y1, segment.X2, segment.Y2, point.X, point.Y, out result);
    }

    /// <summary>
    /// Discards the flag and keeps only the clamped point; the To, Of and Box variants below do the
    /// same with other argument shapes.
    /// </summary>
    public static Point SegmentClosestPoint(double x1, double y1, double x2, double y2, double px, double py)
    {
        ClosestPointOnSegment(x1, y1, x2, y2, px, py, out Point result);
        return result;
    }

    public static Point SegmentClosestPointTo(in Point a, in Point b, double px, double py)
    {
        ClosestPointOnSegment(a.X, a.Y, b.X, b.Y, px, py, out Point result);
        return result;
    }

    public static Point SegmentClosestPointOf(in Point a, in Point b, in Point point)
    {
        ClosestPointOnSegment(a.X, a.Y, b.X, b.Y, point.X, point.Y, out Point result);
        return result;
    }

    public static Point BoxClosestPoint(in Segment segment, double px, double py)
    {
        ClosestPointOnSegment(segment.X1, segment.Y1, segment.X2, segment.Y2, px, py, out Point result);
        return result;
    }

    public static Point BoxClosestPointTo(in Segment segment, in Point point)
    {
        ClosestPointOnSegment(segment.X1, segment.Y1, segment.X2, segment.Y2, point.X, point.Y, out Point result);
        return result;
    }

    /// <summary>
    /// Unclamped projection onto the infinite line through the two points. Example: (0,0) to (10,0)
    /// and the point (15,3) give (15,0). Coincident endpoints make lengthSquared zero, and the
    /// division then gives NaN coordinates.
    /// </summary>
    public static Point ProjectOntoLine(double x1, double y1, double x2, double y2, double px, double py)
    {
        double dx = x2 - x1;
        double dy = y2 - y1;
        double qx = px - x1;
        double qy = py - y1;
        double dot = dx * qx + dy * qy;
        double lengthSquared = dx * dx + dy * dy;
        double t = dot / lengthSquared;
        return new Point(x1 + t * dx, y1 + t * dy);
    }

    public static Point ProjectOntoLineTo(in Point a, in Point b, double px, double py)
    {
        return ProjectOntoLine(a.X, a.Y, b.X, b.Y, px, py);
    }

    public static Point ProjectOntoLineOf(in Point a, in Point b, in Point point)
    {
        return ProjectOntoLine(a.X, a.Y, b.X, b.Y, point.X, point.Y);
    }

    public static Point BoxProjection(in Segment segment, double px, double py)
    {
        return ProjectOntoLine(segment.X1, segment.Y1, segment.X2, segment.Y2, px, py);
    }

    public static Point BoxProjectionTo(in Segment segment, in Point point)
    {
        return ProjectOntoLine(segment.X1, segment.Y1, segment.X2, segment.Y2, point.X, point.Y);
    }

    /// <summary>
    /// Projects the point onto the ray from (ox, oy) along (dx, dy). t is the dot product without
    /// division by the direction's squared length, so the result is the foot of the perpendicular
    /// only for a unit-length direction. Example: origin (0,0), direction (1,0) and point (5,2)
    /// give (5,0) and true.
    /// </summary>
    public static bool RayIntersection(double ox, double oy, double dx, double dy, double px, double py, out Point result)
    {
        double t = dx * (px - ox) + dy * (py - oy);
        // Points behind the origin return the origin itself and false.
        if (t < 0)
        {
            result = new Point(ox, oy);
            return false;
        }
        result = new Point(ox + dx * t, oy + dy * t);
        return true;
    }

    public static bool RayIntersectionTo(in Point origin, in Point direction, double px, double py, out Point result)
    {
        return RayIntersection(origin.X, origin.Y, direction.X, direction.Y, px, py, out result);
    }

    public static bool RayIntersectionOf(in Point origin, in Point direction, in Point point, out Point result)
    {
        return RayIntersection(origin.X, origin.Y, direction.X, direction.Y, point.X, point.Y, out result);
    }

    /// <summary>
    /// Bounds2D supplies the ray here: X and Y are the origin, Width and Height the direction.
    /// </summary>
    public static bool BoxRayIntersection(in Bounds2D ray, double px, double py, out Point result)
    {
        return RayIntersection(ray.X, ray.Y, ray.Width, ray.Height, px, py, out result);
    }

    public static bool BoxRayIntersectionTo(in Bounds2D ray, in Point point, out Point result)
    {
        return RayIntersection(ray.X, ray.Y, ray.Width, ray.Height, point.X, point.Y, out result);
    }

    /// <summary>
    /// Keeps only the point; for a point behind the origin that is the origin.
    /// </summary>
    public static Point RayIntersectionValue(double ox, double oy, double dx, double dy, double px, double py)
    {
        RayIntersection(ox, oy, dx, dy, px, py, out Point result);
        return result;
    }

    public static Point RayIntersectionValueTo(in Point origin, in Point direction, double px, double py)
    {
        RayIntersection(origin.X, origin.Y, direction.X, direction.Y, px, py, out Point result);
        return result;
    }

    public static Point RayIntersectionValueOf(in Point origin, in Point direction, in Point point)
    {
        RayIntersection(origin.X, origin.Y, direction.X, direction.Y, point.X, point.Y, out Point result);
        return result;
    }

    public static Point BoxRayIntersectionValue(in Bounds2D ray, double px, double py)
    {
        RayIntersection(ray.X, ray.Y, ray.Width, ray.Height, px, py, out Point result);
        return result;
    }

    public static Point BoxRayIntersectionValueTo(in Bounds2D ray, in Point point)
    {
        RayIntersection(ray.X, ray.Y, ray.Width, ray.Height, point.X, point.Y, out Point result);
        return result;
    }

    /// <summary>
    /// For a point inside the box, returns the closest point on its outline by picking the edge
    /// with the strictly smallest gap; for a point outside, clamps each coordinate into the box.
    /// Example with the box (0,0) to (10,10): (2,5) goes to (0,5), and (12,-3) clamps to (10,0).
    /// </summary>
    public static Point NearestPointInBounds(double minX, double minY, double maxX, double maxY, double px, double py)
    {
        // IsBetween is inclusive, so a point already on the outline counts as inside and still
        // goes through the nearest-edge choice.
        if (IsBetween(px, py, minX, minY, maxX, maxY))
        {
            double left = px - minX;
            double right = maxX - px;
            double bottom = py - minY;
            double top = maxY - py;
            if (left < right && left < bottom && left < top) return new Point(minX, py);
            if (right < left && right < bottom && right < top) return new Point(maxX, py);
            if (bottom < left && bottom < right && bottom < top) return new Point(px, minY);
            // Any tie for the smallest gap falls through to the top edge: the box's center (5,5)
            // gives (5,10).
            return new Point(px, maxY);
        }

        double x;
        if (px < minX) x = minX;
        else if (px > maxX) x = maxX;
        else x = px;

        double y;
        if (py < minY) y = minY;
        else if (py > maxY) y = maxY;
        else y = py;
        return new Point(x, y);
    }

    public static Point NearestPointInBoundsTo(in Point min, in Point max, double px, double py)
    {
        return NearestPointInBounds(min.X, min.Y, max.X, max.Y, px, py);
    }

    public static Point NearestPointInBoundsOf(in Point min, in Point max, in Point point)
    {
        return NearestPointInBounds(min.X, min.Y, max.X, max.Y, point.X, point.Y);
    }

    /// <summary>
    /// Rectangle.Min and Max are passed as the two corners of the bounds.
    /// </summary>
    public static Point NearestPointInSegmentBounds(in Rectangle rectangle, double px, double py)
    {
        return NearestPointInBounds(rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y, px, py);
    }

    public static Point NearestPointInSegmentBoundsTo(in Rectangle rectangle, in Point point)
    {
        return NearestPointInBounds(rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y, point.X, point.Y);
    }

    /// <summary>
    /// Tests the three edges a-b, b-c and c-a, the outline of a triangle, and returns the closest
    /// point on any of them. Squared distances are compared to avoid square roots, and strict
    /// comparisons keep the earlier edge on ties.
    /// </summary>
    public static Point NearestPointOnRectEdges(double ax, double ay, double bx, double by, double cx, double cy, double px, double py)
    {
        Point nearest = SegmentClosestPoint(ax, ay, bx, by, px, py);
        double minDistance = SquaredDistance(nearest.X, nearest.Y, px, py);

        Point candidate = SegmentClosestPoint(bx, by, cx, cy, px, py);
        double distance = SquaredDistance(candidate.X, candidate.Y, px, py);
        if (minDistance > distance)
        {
            minDistance = distance;
            nearest = candidate;
        }

        candidate = SegmentClosestPoint(cx, cy, ax, ay, px, py);
        distance = SquaredDistance(candidate.X, candidate.Y, px, py);
        if (minDistance > distance)
        {
            nearest = candidate;
        }
        return nearest;
    }

    public static Point NearestPointOnRectEdgesTo(in Point a, in Point b, in Point c, double px, double py)
    {
        return NearestPointOnRectEdges(a.X, a.Y, b.X, b.Y, c.X, c.Y, px, py);
    }

    public static Point NearestPointOnTriangleEdges(in Triangle triangle, double px, double py)
    {
        return NearestPointOnRectEdges(triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y, px, py);
    }

    public static Point NearestPointOnTriangleEdgesTo(in Triangle triangle, in Point point)
    {
        return NearestPointOnRectEdges(triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y, point.X, point.Y);
    }

    /// <summary>
    /// Four-edge version of NearestPointOnRectEdges, testing a-b, b-c, c-d and d-a in that order,
    /// with ties kept by the earlier edge.
    /// </summary>
    public static Point NearestPointOnQuadEdges(double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy, double px, double py)
    {
        Point nearest = SegmentClosestPoint(ax, ay, bx, by, px, py);
        double minDistance = SquaredDistance(nearest.X, nearest.Y, px, py);

        Point candidate = SegmentClosestPoint(bx, by, cx, cy, px, py);
        double distance = SquaredDistance(candidate.X, candidate.Y, px, py);
        if (minDistance > distance)
        {
            minDistance = distance;
            nearest = candidate;
        }

        candidate = SegmentClosestPoint(cx, cy, dx, dy, px, py);
        distance = SquaredDistance(candidate.X, candidate.Y, px, py);
        if (minDistance > distance)
        {
            minDistance = distance;
            nearest = candidate;
        }

        candidate = SegmentClosestPoint(dx, dy, ax, ay, px, py);
        distance = SquaredDistance(candidate.X, candidate.Y, px, py);
        if (minDistance > distance)
        {
            nearest = candidate;
        }
        return nearest;
    }

    public static Point NearestPointOnQuadEdgesOf(in Point a, in Point b, in Point c, in Point d, double px, double py)
    {
        return NearestPointOnQuadEdges(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y, px, py);
    }

    public static Point NearestPointOnQuadEdgesOfQuad(in Quad quad, double px, double py)
    {
        return NearestPointOnQuadEdges(quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y, px, py);
    }

    public static Point NearestPointOnQuadEdgesOfPoint(in Quad quad, in Point point)
    {
        return NearestPointOnQuadEdges(quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y, point.X, point.Y);
    }

    /// <summary>
    /// Forwards to the five-argument PointOnCircleTowards with the circle's center and radius.
    /// </summary>
    public static Point PointOnCircleTowards(in Circle circle, double px, double py)
    {
        return PointOnCircleTowards(circle.CenterX, circle.CenterY, circle.Radius, px, py);
    }

    public static Point PointOnCircleTowardsOf(in Circle circle, in Point point)
    {
        return PointOnCircleTowards(circle.CenterX, circle.CenterY, circle.Radius, point.X, point.Y);
    }

    /// <summary>
    /// First finds the point on the full circle toward (px, py). If its direction from the center
    /// lies between the arc's start and end, that point is the answer and the method returns true.
    /// Otherwise result becomes whichever arc endpoint is closer to that circle point, and the
    /// method returns false.
    /// </summary>
    public static bool ClosestArcIntersection(in Arc2D arc, double px, double py, out Point result)
    {
        result = PointOnCircleTowards(arc.Center.X, arc.Center.Y, arc.Radius, px, py);
        if (Direction2D.IsWithin(arc.Start, arc.End, Point.Direction(in arc.Center, in result)))
        {
            return true;
        }
        Point start = arc.StartPoint;
        Point end = arc.EndPoint;
        // Distances are measured from the circle point, not from (px, py); equal distances pick
        // the end point.
        result = Point.Distance(in result, in start) < Point.Distance(in result, in end) ? start : end;
        return false;
    }

    public static bool ClosestArcIntersectionTo(in Arc2D arc, in Point point, out Point result)
    {
        return ClosestArcIntersection(in arc, point.X, point.Y, out result);
    }

    /// <summary>
    /// Keeps only the point, whether it came from inside the arc or from an endpoint.
    /// </summary>
    public static Point ClosestArcIntersectionValue(in Arc2D arc, double px, double py)
    {
        ClosestArcIntersection(in arc, px, py, out Point result);
        return result;
    }

    public static Point ClosestArcIntersectionValueOf(in Arc2D arc, in Point point)
    {
        ClosestArcIntersection(in arc, point.X, point.Y, out Point result);
        return result;
    }

    /// <summary>
    /// Wraps the coordinates in a Point and forwards to NearestPointOnPolyline.
    /// </summary>
    public static Point NearestPointOnPolylineXY(IList<Point> polyline, double px, double py)
    {
        Point point = new Point(px, py);
        return NearestPointOnPolyline(polyline, in point);
    }

    /// <summary>
    /// Treats the list as an open polyline: only segments from each vertex to the next are tested,
    /// with no closing edge. Empty input returns Point.NaN and a single vertex returns itself.
    /// </summary>
    public static Point NearestPointOnPolyline(IList<Point> polyline, in Point point)
    {
        int count = polyline.Count;
        if (count == 0) return Point.NaN;
        if (count == 1) return polyline[0];

        double minDistance = double.MaxValue;
        Point nearest = default(Point);
        for (int i = 0; i < polyline.Count - 1; i++)
        {
            Point candidate = SegmentClosestPointOf(polyline[i], polyline[i + 1], in point);
            double distance = Point.Distance(in point, in candidate);
            // Strict comparison keeps the first segment when two give the same distance.
            if (distance < minDistance)
            {
                nearest = candidate;
                minDistance = distance;
            }
        }
        return nearest;
    }

    public static Point NearestPointOnClosedPolygonXY(IList<Point> polygon, double px, double py)
    {
        Point point = new Point(px, py);
        return NearestPointOnClosedPolygon(polygon, in point);
    }

    /// <summary>
    /// Closed-polygon version: the loop starts with j on the last vertex, so the closing edge back
    /// to the first vertex is included. Two vertices form a single segment and are handled
    /// directly.
    /// </summary>
    public static Point NearestPointOnClosedPolygon(IList<Point> polygon, in Point point)
    {
        switch (polygon.Count)
        {
            case 0:
                return Point.NaN;
            case 1:
                return polygon[0];
            case 2:
                return SegmentClosestPointOf(polygon[0], polygon[1], in point);
        }

        double minDistance = double.MaxValue;
        Point nearest = default(Point);
        // j trails i, so the edges tested are (0, last), (1, 0), (2, 1) and so on.
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; i++)
        {
            Point candidate = SegmentClosestPointOf(polygon[i], polygon[j], in point);
            double distance = Point.Distance(in point, in candidate);
            if (distance < minDistance)
            {
                nearest = candidate;
                minDistance = distance;
            }
            j = i;
        }
        return nearest;
    }

    /// <summary>
    /// Finds the segment's point nearest the circle's center, then moves it along the line from the
    /// center until it lies on the circle. The return value is true when that nearest point is
    /// farther from the center than the radius. Example: a circle at (0,0) with radius 2 and the
    /// segment (3,-1) to (3,1): the nearest point (3,0) is at distance 3, is scaled by 2 / 3 to
    /// (2,0), and the method returns true.
    /// </summary>
    public static bool CircleSegmentIntersection(in Circle circle, in Segment segment, out Point result)
    {
        result = SegmentClosestPoint(segment.X1, segment.Y1, segment.X2, segment.Y2, circle.CenterX, circle.CenterY);
        double distance = Distance(circle.CenterX, circle.CenterY, result.X, result.Y);
        // When the center lies on the segment there is no direction to scale along, and result
        // stays at the center.
        if (distance != 0)
        {
            double scale = circle.Radius / distance;
            result.X = circle.CenterX + scale * (result.X - circle.CenterX);
            result.Y = circle.CenterY + scale * (result.Y - circle.CenterY);
        }
        return distance > circle.Radius;
    }

    /// <summary>
    /// result is found in two steps: the point on the second circle toward the first center, then
    /// the point on the first circle toward that point. The return value compares the squared
    /// center distance with the squared sum of the radii, so it is true when the circles are apart
    /// and false when they touch or overlap.
    /// </summary>
    public static bool CirclesIntersection(in Circle first, in Circle second, out Point result)
    {
        Point towards = PointOnCircleTowards(in second, first.CenterX, first.CenterY);
        result = PointOnCircleTowardsOf(in first, in towards);
        return SquaredLength(first.CenterX - second.CenterX, first.CenterY - second.CenterY) >
               MathUtil.Square(first.Radius + second.Radius);
    }

    /// <summary>
    /// Compares the two cross-product terms, so the tolerance applies to an area-like quantity that
    /// grows with the point spacing rather than to a distance. Example: (0,0), (1,1), (2,2) gives 1
    /// * 2 and 2 * 1, which are equal, so true.
    /// </summary>
    public static bool AreCollinear(double x1, double y1, double x2, double y2, double x3, double y3, double tolerance = 1e-10)
    {
        return MathUtil.AreClose((x2 - x1) * (y3 - y1), (x3 - x1) * (y2 - y1), tolerance);
    }

    public static bool AreCollinearPoints(in Point a, in Point b, in Point c, double tolerance = 1e-10)
    {
        return AreCollinear(a.X, a.Y, b.X, b.Y, c.X, c.Y, tolerance);
    }

    /// <summary>
    /// Pairs the point opposite the longest side with the line through that side, found from the
    /// squared side lengths. The point is collinear when its squared distance to that line is within
    /// tolerance squared, so the tolerance is a true distance.
    /// </summary>
    public static bool AreCollinearByDistance(double x1, double y1, double x2, double y2, double x3, double y3, double tolerance = 1e-10)
    {
        // Squared side lengths are enough to find the longest side, so no square roots are needed.
        double d12 = SquaredDistance(x1, y1, x2, y2);
        double d23 = SquaredDistance(x2, y2, x3, y3);
        double d31 = SquaredDistance(x3, y3, x1, y1);
        // Measuring the opposite point against the longest side uses the best-conditioned of the
        // three lines; a line through two nearly coincident vertices would be poorly defined.
        if (d12 >= d23)
        {
            if (d12 >= d31)
            {
                return DistanceSqPointToLine(x3, y3, x1, y1, x2, y2) <= tolerance * tolerance;
            }
            return DistanceSqPointToLine(x2, y2, x3, y3, x1, y1) <= tolerance * tolerance;
        }
        if (d23 >= d31)
        {
            return DistanceSqPointToLine(x1, y1, x2, y2, x3, y3) <= tolerance * tolerance;
        }
        return DistanceSqPointToLine(x2, y2, x3, y3, x1, y1) <= tolerance * tolerance;
    }

    public static bool AreCollinearByDistanceOf(in Point a, in Point b, in Point c, double tolerance = 1e-10)
    {
        return AreCollinearByDistance(a.X, a.Y, b.X, b.Y, c.X, c.Y, tolerance);
    }

    /// <summary>
    /// Compares cross-multiplied direction components of the lines a-b and c-d, which avoids
    /// dividing by a zero run for vertical lines; as in AreCollinear, the tolerance applies to a
    /// product of lengths.
    /// </summary>
    public static bool AreLinesParallel(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double tolerance = 1e-10)
    {
        return MathUtil.AreClose((y1 - y2) * (x3 - x4), (y3 - y4) * (x1 - x2), tolerance);
    }

    public static bool AreLinesParallelOf(in Point a, in Point b, in Point c, in Point d, double tolerance = 1e-10)
    {
        return AreLinesParallel(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y, tolerance);
    }

    public static bool AreSegmentsParallel(in Segment first, in Segment second, double tolerance = 1e-10)
    {
        return AreLinesParallel(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2, tolerance);
    }

    /// <summary>
    /// Tests whether the point (px, py) lies on the segment from (x1, y1) to (x2, y2): first inside
    /// the segment's X and Y ranges, inclusive through MathUtil.LessOrClose, then on its line.
    /// </summary>
    public static bool SegmentsIntersect(double px, double py, double x1, double y1, double x2, double y2, double tolerance = 1e-10)
    {
        // Each range check accepts the two endpoints in either order.
        bool withinX = (MathUtil.LessOrClose(x1, px) && MathUtil.LessOrClose(px, x2)) ||
                       (MathUtil.LessOrClose(x2, px) && MathUtil.LessOrClose(px, x1));
        if (!withinX) return false;
        bool withinY = (MathUtil.LessOrClose(y1, py) && MathUtil.LessOrClose(py, y2)) ||
                       (MathUtil.LessOrClose(y2, py) && MathUtil.LessOrClose(py, y1));
        if (!withinY) return false;
        // A positive tolerance is a distance from the line, checked by AreCollinearByDistance;
        // zero or negative falls back to the cross-product test with a fixed 1e-10.
        if (tolerance > 0)
        {
            return AreCollinearByDistance(x1, y1, x2, y2, px, py, tolerance);
        }
        return AreCollinear(x1, y1, x2, y2, px, py, 1e-10);
    }

    public static bool PointIntersectsBox(double px, double py, in Segment segment, double tolerance = 1e-10)
    {
        return SegmentsIntersect(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2, tolerance);
    }

    public static bool PointIntersectsBoxSegment(in Point point, in Segment segment, double tolerance = 1e-10)
    {
        return SegmentsIntersect(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2, tolerance);
    }

    /// <summary>
    /// Tests only whether the point lies within tolerance of the infinite line through the segment;
    /// there is no range check, so points beyond either end also return true.
    /// </summary>
    public static bool SegmentsTouch(double px, double py, double x1, double y1, double x2, double y2, double tolerance = 1e-10)
    {
        return AreCollinearByDistance(x1, y1, x2, y2, px, py, tolerance);
    }

    public static bool XYTouchesBox(double px, double py, in Segment segment, double tolerance = 1e-10)
    {
        return SegmentsTouch(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2, tolerance);
    }

    public static bool PointTouchesBox(in Point point, in Segment segment, double tolerance = 1e-10)
    {
        return SegmentsTouch(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2, tolerance);
    }

    /// <summary>
    /// Tests whether the point lies on the ray from (ox, oy) along (dx, dy). As in RayIntersection,
    /// t is a plain dot product, so the computed foot is correct only for a unit direction.
    /// </summary>
    public static bool IsPointOnLineSegment(double px, double py, double ox, double oy, double dx, double dy, double tolerance = 1e-10)
    {
        double t = dx * (px - ox) + dy * (py - oy);
        // Points behind the origin, beyond MathUtil's closeness margin, are rejected before any
        // coordinate check.
        if (!MathUtil.GreaterOrClose(t, 0)) return false;
        if (MathUtil.AreClose(px, ox + dx * t, tolerance))
        {
            return MathUtil.AreClose(py, oy + dy * t, tolerance);
        }
        return false;
    }

    /// <summary>
    /// Bounds2D supplies the ray: X and Y as origin, Width and Height as direction.
    /// </summary>
    public static bool IsPointOnLineSegmentAt(double px, double py, in Bounds2D ray, double tolerance = 1e-10)
    {
        return IsPointOnLineSegment(px, py, ray.X, ray.Y, ray.Width, ray.Height, tolerance);
    }

    public static bool IsPointOnLineSegmentOf(in Point point, in Bounds2D ray, double tolerance = 1e-10)
    {
        return IsPointOnLineSegment(point.X, point.Y, ray.X, ray.Y, ray.Width, ray.Height, tolerance);
    }

    /// <summary>
    /// True only when the point lies on the rectangle's outline, within the tolerance. Interior
    /// points return false. With the default tolerance of 0 an edge must match exactly; a corner
    /// lies on two edges.
    /// </summary>
    public static bool IsPointInRect(double px, double py, double minX, double minY, double maxX, double maxY, double tolerance = 0)
    {
        // The point must lie within the X span, widened by the tolerance, and close to the bottom
        // or top edge.
        if (px >= minX - tolerance && px <= maxX + tolerance)
        {
            if (MathUtil.AreClose(py, minY, tolerance) || MathUtil.AreClose(py, maxY, tolerance)) return true;
        }
        // Otherwise it must lie within the widened Y span and close to the left or right edge.
        if (py >= minY - tolerance && py <= maxY + tolerance)
        {
            if (MathUtil.AreClose(px, minX, tolerance) || MathUtil.AreClose(px, maxX, tolerance)) return true;
        }
        return false;
    }

    public static bool IsPointInSegmentRect(double px, double py, in Rectangle rectangle, double tolerance = 0)
    {
        return IsPointInRect(px, py, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y, tolerance);
    }

    public static bool IsPointInSegmentRectOf(in Point point, in Rectangle rectangle, double tolerance = 0)
    {
        return IsPointInRect(point.X, point.Y, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y, tolerance);
    }

    /// <summary>
    /// True when the point lies on any of the three edges a-b, b-c and c-a. The default tolerance
    /// of 0 selects the cross-product collinearity test inside SegmentsIntersect.
    /// </summary>
    public static bool SegmentPairIntersects(double px, double py, double ax, double ay, double bx, double by, double cx, double cy, double tolerance = 0)
    {
        return SegmentsIntersect(px, py, ax, ay, bx, by, tolerance) ||
               SegmentsIntersect(px, py, bx, by, cx, cy, tolerance) ||
               SegmentsIntersect(px, py, cx, cy, ax, ay, tolerance);
    }

    public static bool SegmentPairIntersectsAt(double px, double py, in Point a, in Point b, in Point c, double tolerance = 0)
    {
        return SegmentPairIntersects(px, py, a.X, a.Y, b.X, b.Y, c.X, c.Y, tolerance);
    }

    public static bool SegmentPairIntersectsOf(in Point point, in Point a, in Point b, in Point c, double tolerance = 0)
    {
        return SegmentPairIntersects(point.X, point.Y, a.X, a.Y, b.X, b.Y, c.X, c.Y, tolerance);
    }

    public static bool TriangleEdgesIntersectXY(double px, double py, in Triangle triangle, double tolerance = 0)
    {
        return SegmentPairIntersects(px, py, triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y, tolerance);
    }

    public static bool TriangleEdgesIntersectPoint(in Point point, in Triangle triangle, double tolerance = 0)
    {
        return SegmentPairIntersects(point.X, point.Y, triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y, tolerance);
    }

    /// <summary>
    /// Four-edge version, testing a-b, b-c, c-d and d-a.
    /// </summary>
    public static bool QuadSegmentsIntersect(double px, double py, double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy, double tolerance = 0)
    {
        return SegmentsIntersect(px, py, ax, ay, bx, by, tolerance) ||
               SegmentsIntersect(px, py, bx, by, cx, cy, tolerance) ||
               SegmentsIntersect(px, py, cx, cy, dx, dy, tolerance) ||
               SegmentsIntersect(px, py, dx, dy, ax, ay, tolerance);
    }

    public static bool QuadSegmentsIntersectAt(double px, double py, in Point a, in Point b, in Point c, in Point d, double tolerance = 0)
    {
        return QuadSegmentsIntersect(px, py, a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y, tolerance);
    }

    public static bool QuadSegmentsIntersectOf(in Point point, in Point a, in Point b, in Point c, in Point d, double tolerance = 0)
    {
        return QuadSegmentsIntersect(point.X, point.Y, a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y, tolerance);
    }

    /// <summary>
    /// Reads the corners through the quad's indexer 0 to 3 rather than its A to D fields.
    /// </summary>
    public static bool QuadEdgesIntersectXY(double px, double py, in Quad quad, double tolerance = 0)
    {
        return QuadSegmentsIntersect(px, py, quad[0].X, quad[0].Y, quad[1].X, quad[1].Y, quad[2].X, quad[2].Y, quad[3].X, quad[3].Y, tolerance);
    }

    public static bool QuadEdgesIntersectPoint(Point point, in Quad quad, double tolerance = 0)
    {
        return QuadSegmentsIntersect(point.X, point.Y, quad[0].X, quad[0].Y, quad[1].X, quad[1].Y, quad[2].X, quad[2].Y, quad[3].X, quad[3].Y, tolerance);
    }

    /// <summary>
    /// True when the point's distance from the center is close to the radius, so the point lies on
    /// the circle, not merely inside it.
    /// </summary>
    public static bool IsWithinDistance(double px, double py, double cx, double cy, double radius, double tolerance = 0)
    {
        return MathUtil.AreClose(Distance(px, py, cx, cy), radius, tolerance);
    }

    public static bool IsXYWithinCircle(double px, double py, in Circle circle, double tolerance = 0)
    {
        return IsWithinDistance(px, py, circle.CenterX, circle.CenterY, circle.Radius, tolerance);
    }

    public static bool IsPointWithinCircle(in Point point, in Circle circle, double tolerance = 0)
    {
        return IsXYWithinCircle(point.X, point.Y, in circle, tolerance);
    }

    /// <summary>
    /// Requires the point both to lie on the circle, within tolerance, and to sit in a direction
    /// from the center that lies between the arc's start and end.
    /// </summary>
    public static bool IsXYWithinArc(double px, double py, in Arc2D arc, double tolerance = 0)
    {
        if (!IsWithinDistance(px, py, arc.CenterX, arc.CenterY, arc.Radius, tolerance)) return false;
        Direction2D direction = Direction2D.FromVector(px - arc.Center.X, py - arc.Center.Y);
        return Direction2D.IsWithin(arc.Start, arc.End, direction);
    }

    public static bool IsPointWithinArc(in Point point, in Arc2D arc, double tolerance = 0)
    {
        return IsXYWithinArc(point.X, point.Y, in arc, tolerance);
    }

    /// <summary>
    /// Inclusive test that the point lies in the box spanned by the two corners. Both axes must be
    /// ordered the same way: with corners (0,10) and (10,0) neither branch can hold, so every point
    /// returns false.
    /// </summary>
    public static bool IsBetween(double px, double py, double x1, double y1, double x2, double y2)
    {
        return (x1 <= px && px <= x2 && y1 <= py && py <= y2) ||
               (x2 <= px && px <= x1 && y2 <= py && py <= y1);
    }

    public static bool IsInRangeOf(in Point point, double x1, double y1, double x2, double y2)
    {
        return IsBetween(point.X, point.Y, x1, y1, x2, y2);
    }

    public static bool IsBetweenPoints(in Point point, in Point a, in Point b)
    {
        return IsBetween(point.X, point.Y, a.X, a.Y, b.X, b.Y);
    }

    public static bool IsWithinSegmentSpan(double px, double py, in Rectangle rectangle)
    {
        return IsBetween(px, py, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y);
    }

    public static bool IsWithinSegmentSpanOf(in Point point, in Rectangle rectangle)
    {
        return IsBetween(point.X, point.Y, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y);
    }

    /// <summary>
    /// Tests whether the point lies inside or on the triangle a, b, c from its side of each edge
    /// a-b, b-c and c-a. The products read the orientations as integers, and a product of -1 is
    /// taken as two strict, opposite turns. Points on an edge or at a vertex are accepted, and
    /// either winding works.
    /// </summary>
    public static bool SegmentsStraddle(double px, double py, double ax, double ay, double bx, double by, double cx, double cy)
    {
        Orientation first = Orientation(ax, ay, bx, by, px, py);
        Orientation second = Orientation(bx, by, cx, cy, px, py);
        // Opposite turns on the first two edges put the point outside at once.
        if ((int)first * (int)second == -1) return false;

        Orientation third = Orientation(cx, cy, ax, ay, px, py);
        // The third edge agreeing with the first, or the point lying on the third edge's line,
        // accepts the point.
        if (first == third || third == Msf.Geometry.Orientation.Collinear) return true;
        // With the point on the line of edge a-b, the other two edges must not turn opposite ways.
        if (first == Msf.Geometry.Orientation.Collinear) return (int)second * (int)third >= 0;
        if (second == Msf.Geometry.Orientation.Collinear) return (int)first * (int)third >= 0;
        return false;
    }

    public static bool SegmentsStraddleAt(double px, double py, in Point a, in Point b, in Point c)
    {
        return SegmentsStraddle(px, py, a.X, a.Y, b.X, b.Y, c.X, c.Y);
    }

    public static bool SegmentsStraddleOf(in Point point, in Point a, in Point b, in Point c)
    {
        return SegmentsStraddle(point.X, point.Y, a.X, a.Y, b.X, b.Y, c.X, c.Y);
    }

    public static bool SegmentsStraddleTriangle(double px, double py, in Triangle triangle)
    {
        return SegmentsStraddle(px, py, triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y);
    }

    public static bool SegmentsStraddleTriangleOf(in Point point, in Triangle triangle)
    {
        return SegmentsStraddle(point.X, point.Y, triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y);
    }

    public static bool SegmentStraddlesTriangleRef(in Point point, in Triangle2 triangle)
    {
        return SegmentsStraddle(point.X, point.Y, triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y);
    }

    /// <summary>
    /// Four-edge version of SegmentsStraddle for the quad a, b, c, d: the point passes when it is
    /// on the same side of all four edges, or when it lies on one edge's line and the two edges
    /// next to that one do not turn opposite ways. Any other mix returns false.
    /// </summary>
    public static bool FiveSegmentOrientationTest(double px, double py, double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy)
    {
        Orientation first = Orientation(ax, ay, bx, by, px, py);
        Orientation second = Orientation(bx, by, cx, cy, px, py);
        Orientation third = Orientation(cx, cy, dx, dy, px, py);
        Orientation fourth = Orientation(dx, dy, ax, ay, px, py);
        if (first == second && second == third && third == fourth) return true;
        // Each on-line case checks the edges adjacent to that edge: for a-b they are b-c and d-a.
        if (first == Msf.Geometry.Orientation.Collinear) return (int)second * (int)fourth >= 0;
        if (second == Msf.Geometry.Orientation.Collinear) return (int)first * (int)third >= 0;
        if (third == Msf.Geometry.Orientation.Collinear) return (int)second * (int)fourth >= 0;
        if (fourth == Msf.Geometry.Orientation.Collinear) return (int)first * (int)third >= 0;
        return false;
    }

    public static bool FiveSegmentOrientationTestAt(double px, double py, in Point a, in Point b, in Point c, in Point d)
    {
        return FiveSegmentOrientationTest(px, py, a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
    }

    public static bool FiveSegmentOrientationTestOf(in Point point, in Point a, in Point b, in Point c, in Point d)
    {
        return FiveSegmentOrientationTest(point.X, point.Y, a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
    }

    public static bool FiveSegmentOrientationTestQuad(double px, double py, in Quad quad)
    {
        return FiveSegmentOrientationTest(px, py, quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y);
    }

    public static bool FiveSegmentOrientationTestQuadOf(in Point point, in Quad quad)
    {
        return FiveSegmentOrientationTest(point.X, point.Y, quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y);
    }

    /// <summary>
    /// Inclusive disc test on squared values: the point (3,4) with center (0,0) and radius 5 gives
    /// 25 &lt;= 25, so true.
    /// </summary>
    public static bool IsWithinRadius(double px, double py, double cx, double cy, double radius)
    {
        return SquaredDistance(px, py, cx, cy) <= radius * radius;
    }

    public static bool IsXYWithinRadius(double px, double py, Circle circle)
    {
        return IsWithinRadius(px, py, circle.CenterX, circle.CenterY, circle.Radius);
    }

    public static bool IsPointWithinRadius(in Point point, Circle circle)
    {
        return IsWithinRadius(point.X, point.Y, circle.CenterX, circle.CenterY, circle.Radius);
    }

    /// <summary>
    /// Even-odd crossing test: for each edge that straddles the horizontal line through the point,
    /// checks whether the crossing lies to the right of the point and flips inside each time. It
    /// works for either winding and for non-convex polygons.
    /// </summary>
    public static bool IsXYInPolygon(double px, double py, IList<Point> polygon)
    {
        bool inside = false;
        if (polygon.Count < 3) return false;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i, i++)
        {
            // The half-open comparison counts a vertex lying exactly on that line for only one of
            // its two edges, and it excludes horizontal edges, which keeps the division below away
            // from zero.
            if ((polygon[i].Y <= py && py < polygon[j].Y) || (polygon[j].Y <= py && py < polygon[i].Y))
            {
                // Compares the point's X offset from polygon[i] with the X offset where the edge
                // crosses y = py; smaller means the crossing lies to the right.
                if (px - polygon[i].X < (polygon[j].X - polygon[i].X) * (py - polygon[i].Y) / (polygon[j].Y - polygon[i].Y))
                {
                    inside = !inside;
                }
            }
        }
        return inside;
    }

    /// <summary>
    /// Point3 version of IsXYInPolygon using X and Y only.
    /// </summary>
    public static bool IsXYInPolygonOfVertices(double px, double py, IList<Point3> polygon)
    {
        bool inside = false;
        if (polygon.Count < 3) return false;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i, i++)
        {
            if ((polygon[i].Y <= py && py < polygon[j].Y) || (polygon[j].Y <= py && py < polygon[i].Y))
            {
                if (px - polygon[i].X < (polygon[j].X - polygon[i].X) * (py - polygon[i].Y) / (polygon[j].Y - polygon[i].Y))
                {
                    inside = !inside;
                }
            }
        }
        return inside;
    }

    public static bool IsPointInPolygon(in Point point, IList<Point> polygon)
    {
        return IsXYInPolygon(point.X, point.Y, polygon);
    }

    public static bool IsPointInPolygonOfVertices(in Point point, IList<Point3> polygon)
    {
        return IsXYInPolygonOfVertices(point.X, point.Y, polygon);
    }

    /// <summary>
    /// Convex-only test: the point must be on the same side of every edge. The first edge runs from
    /// vertex 0 to the last vertex and the rest from each vertex to the one before, so all edges
    /// run the same way around. Orientation is exact, so a point exactly on an edge gets Collinear
    /// there and, unless every edge gives Collinear, returns false.
    /// </summary>
    public static bool IsXYInConvexPolygon(double px, double py, IList<Point> polygon)
    {
        if (polygon.Count < 3) return false;
        Orientation orientation = OrientationToPoint(polygon[0], polygon[polygon.Count - 1], px, py);
        for (int i = 1, j = 0; i < polygon.Count; j = i, i++)
        {
            if (OrientationToPoint(polygon[i], polygon[j], px, py) != orientation) return false;
        }
        return true;
    }

    /// <summary>
    /// Point3 version of IsXYInConvexPolygon using each vertex's XY.
    /// </summary>
    public static bool IsXYInConvexPolygonOfVertices(double px, double py, IList<Point3> polygon)
    {
        if (polygon.Count < 3) return false;
        Orientation orientation = OrientationToPoint(polygon[0].XY, polygon[polygon.Count - 1].XY, px, py);
        for (int i = 1, j = 0; i < polygon.Count; j = i, i++)
        {
            if (OrientationToPoint(polygon[i].XY, polygon[j].XY, px, py) != orientation) return false;
        }
        return true;
    }

    public static bool IsPointInConvexPolygon(in Point point, IList<Point> polygon)
    {
        return IsXYInConvexPolygon(point.X, point.Y, polygon);
    }

    public static bool IsPointInConvexPolygonOfVertices(in Point point, IList<Point3> polygon)
    {
        return IsXYInConvexPolygonOfVertices(point.X, point.Y, polygon);
    }

    /// <summary>
    /// True when both points lie inside the box spanned by (x1, y1) and (x2, y2), under IsBetween's
    /// rule on corner order.
    /// </summary>
    public static bool BothPointsWithinSpan(double ax, double ay, double bx, double by, double x1, double y1, double x2, double y2)
    {
        return IsBetween(ax, ay, x1, y1, x2, y2) && IsBetween(bx, by, x1, y1, x2, y2);
    }

    public static bool BothPointsWithinSpanOf(in Point a, in Point b, in Point min, in Point max)
    {
        return BothPointsWithinSpan(a.X, a.Y, b.X, b.Y, min.X, min.Y, max.X, max.Y);
    }

    public static bool BoxWithinSegmentSpan(in Segment segment, in Rectangle rectangle)
    {
        return BothPointsWithinSpan(segment.X1, segment.Y1, segment.X2, segment.Y2, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y);
    }

    /// <summary>
    /// Same test as BothPointsWithinSpan.
    /// </summary>
    public static bool SegmentWithinRange(double ax, double ay, double bx, double by, double x1, double y1, double x2, double y2)
    {
        return IsBetween(ax, ay, x1, y1, x2, y2) && IsBetween(bx, by, x1, y1, x2, y2);
    }

    public static bool SegmentWithinRangeOf(in Point a, in Point b, in Point min, in Point max)
    {
        return SegmentWithinRange(a.X, a.Y, b.X, b.Y, min.X, min.Y, max.X, max.Y);
    }

    public static bool SegmentWithinSegmentRange(in Rectangle inner, in Rectangle outer)
    {
        return SegmentWithinRange(inner.Min.X, inner.Min.Y, inner.Max.X, inner.Max.Y, outer.Min.X, outer.Min.Y, outer.Max.X, outer.Max.Y);
    }

    /// <summary>
    /// True when all three vertices lie inside the box spanned by (x1, y1) and (x2, y2).
    /// </summary>
    public static bool TriangleCoversPoint(double ax, double ay, double bx, double by, double cx, double cy, double x1, double y1, double x2, double y2)
    {
        return IsBetween(ax, ay, x1, y1, x2, y2) && IsBetween(bx, by, x1, y1, x2, y2) && IsBetween(cx, cy, x1, y1, x2, y2);
    }

    public static bool TriangleCoversPointOf(in Point a, in Point b, in Point c, in Point min, in Point max)
    {
        return TriangleCoversPoint(a.X, a.Y, b.X, b.Y, c.X, c.Y, min.X, min.Y, max.X, max.Y);
    }

    public static bool TriangleCoversSegment(in Triangle triangle, in Rectangle rectangle)
    {
        return TriangleCoversPoint(triangle.A.X, triangle.A.Y, triangle.B.X, triangle.B.Y, triangle.C.X, triangle.C.Y, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y);
    }

    /// <summary>
    /// True when all four vertices lie inside the box spanned by (x1, y1) and (x2, y2).
    /// </summary>
    public static bool QuadCoversPoint(double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy, double x1, double y1, double x2, double y2)
    {
        return IsBetween(ax, ay, x1, y1, x2, y2) && IsBetween(bx, by, x1, y1, x2, y2) &&
               IsBetween(cx, cy, x1, y1, x2, y2) && IsBetween(dx, dy, x1, y1, x2, y2);
    }

    public static bool QuadCoversPointOf(in Point a, in Point b, in Point c, in Point d, in Point min, in Point max)
    {
        return QuadCoversPoint(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y, min.X, min.Y, max.X, max.Y);
    }

    public static bool QuadCoversSegment(in Quad quad, in Rectangle rectangle)
    {
        return QuadCoversPoint(quad.A.X, quad.A.Y, quad.B.X, quad.B.Y, quad.C.X, quad.C.Y, quad.D.X, quad.D.Y, rectangle.Min.X, rectangle.Min.Y, rectangle.Max.X, rectangle.Max.Y);
    }

    /// <summary>
    /// Builds the circle's box, then checks through SegmentWithinSegmentRange that both its Min and
    /// Max corners lie within the rectangle built from the two points.
    /// </summary>
    public static bool CircleOverlapsSegment(double cx, double cy, double radius, double x1, double y1, double x2, double y2)
    {
        Circle circle = new Circle(cx, cy, radius);
        Rectangle box = CircleToSegment(in circle);
        Rectangle other = new Rectangle(x1, y1, x2, y2);
        return SegmentWithinSegmentRange(in box, in other);
    }

    public static bool CircleOverlapsSegmentOf(Point center, double radius, in Point a, in Point b)
    {
        Circle circle = new Circle(in center, radius);
        Rectangle box = CircleToSegment(in circle);
        Rectangle other = new Rectangle(in a, in b);
        return SegmentWithinSegmentRange(in box, in other);
    }

    public static bool CircleSegmentOverlapAt(in Circle circle, in Rectangle rectangle)
    {
        Rectangle box = CircleToSegment(in circle);
        return SegmentWithinSegmentRange(in box, in rectangle);
    }

    /// <summary>
    /// Same check as CircleOverlapsSegment, using the box from ArcToSegment.
    /// </summary>
    public static bool ArcOverlapsSegment(in Arc2D arc, double x1, double y1, double x2, double y2)
    {
        Rectangle box = ArcToSegment(in arc);
        Rectangle other = new Rectangle(x1, y1, x2, y2);
        return SegmentWithinSegmentRange(in box, in other);
    }

    public static bool ArcOverlapsSegmentOf(in Arc2D arc, in Point a, in Point b)
    {
        Rectangle box = ArcToSegment(in arc);
        Rectangle other = new Rectangle(in a, in b);
        return SegmentWithinSegmentRange(in box, in other);
    }

    public static bool ArcOverlapsSegmentAt(in Arc2D arc, in Rectangle rectangle)
    {
        Rectangle box = ArcToSegment(in arc);
        return SegmentWithinSegmentRange(in box, in rectangle);
    }

    public static bool AllPointsWithinSegmentSpan(IList<Point> points, Rectangle rectangle)
    {
        // Enumerable.All returns true for an empty list.
        return points.All(point => IsWithinSegmentSpanOf(in point, in rectangle));
    }

    /// <summary>
    /// True when the inner circle lies inside the outer one, touching included: outer radius 5,
    /// inner radius 2 and centers 3 apart give 5 - 3 - 2 = 0, so true.
    /// </summary>
    public static bool CircleContainsCircle(in Circle inner, in Circle outer)
    {
        double distance = Distance(inner.CenterX, inner.CenterY, outer.CenterX, outer.CenterY);
        return outer.Radius - distance - inner.Radius >= 0;
    }

    /// <summary>
    /// Keeps the first endpoint as X and Y and the endpoint difference as Width and Height, which
    /// are negative when the second endpoint has smaller coordinates.
    /// </summary>
    public static Bounds2D RectToBounds(in Segment segment)
    {
        return new Bounds2D(segment.X1, segment.Y1, segment.X2 - segment.X1, segment.Y2 - segment.Y1);
    }

    /// <summary>
    /// Inverse of RectToBounds: adds Width and Height back onto the origin to get the second
    /// endpoint.
    /// </summary>
    public static Segment BoundsToRect(in Bounds2D bounds)
    {
        return new Segment(bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height);
    }

    public static Quad SegmentToQuad(in Rectangle rectangle)
    {
        return new Quad(in rectangle.Min, in rectangle.Max);
    }

    /// <summary>
    /// A full circle becomes an arc running from Angles.Zero to Angles.FullTurn.
    /// </summary>
    public static Arc2D CircleToArc(in Circle circle)
    {
        return new Arc2D(in circle.Center, circle.Radius, Angles.Zero, Angles.FullTurn);
    }

    public static Arc2D CircleToArcWithDirections(in Circle circle, Direction2D start, Direction2D end)
    {
        return new Arc2D(in circle.Center, circle.Radius, start, end);
    }

    /// <summary>
    /// Corners are added in the order CornerOf gives for indices 0 to 3.
    /// </summary>
    public static Polygon SegmentToPolygon(in Rectangle rectangle)
    {
        return new Polygon
        {
            Rectangle.CornerOf(in rectangle, 0),
            Rectangle.CornerOf(in rectangle, 1),
            Rectangle.CornerOf(in rectangle, 2),
            Rectangle.CornerOf(in rectangle, 3)
        };
    }

    public static Polygon TriangleToPolygon(in Triangle triangle)
    {
        return new Polygon { triangle.A, triangle.B, triangle.C };
    }

    public static Polygon QuadToPolygon(in Quad quad)
    {
        return new Polygon { quad.A, quad.B, quad.C, quad.D };
    }

    /// <summary>
    /// Moves the segment so its first endpoint sits at start, keeping its direction and length.
    /// </summary>
    public static Segment RectWithStartAt(in Segment segment, in Point start)
    {
        return new Segment(start.X, start.Y, start.X + (segment.X2 - segment.X1), start.Y + (segment.Y2 - segment.Y1));
    }

    /// <summary>
    /// The radius is the distance from the circumcenter to the first vertex; collinear vertices
    /// give a NaN center and therefore a NaN radius.
    /// </summary>
    public static Circle CircumcircleFromCoords(double ax, double ay, double bx, double by, double cx, double cy)
    {
        Point center = Circumcenter(ax, ay, bx, by, cx, cy);
        return new Circle(center.X, center.Y, Distance(center.X, center.Y, ax, ay));
    }

    public static Circle CircumcircleOfPoints(in Point a, in Point b, in Point c)
    {
        return CircumcircleFromCoords(a.X, a.Y, b.X, b.Y, c.X, c.Y);
    }

    public static Circle CircumcircleOfTriangle(in Triangle triangle)
    {
        return CircumcircleOfPoints(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// Incircle from the three side lengths. The center weights each vertex by the length of the
    /// side opposite it, divided by the perimeter. The radius follows Heron's formula: the product
    /// of the three terms divided by the perimeter equals four times the squared radius, hence the
    /// square root halved. Example: (0,0), (4,0), (0,3) has sides 4, 5 and 3, perimeter 12 and
    /// product 48, so the radius is sqrt(48 / 12) / 2 = 1 and the center (1,1).
    /// </summary>
    public static Circle Incircle(double ax, double ay, double bx, double by, double cx, double cy)
    {
        double ab = Distance(ax, ay, bx, by);
        double bc = Distance(bx, by, cx, cy);
        double ca = Distance(cx, cy, ax, ay);
        double inverse = 1 / (ab + bc + ca);
        double radius = Math.Sqrt((-ab + bc + ca) * (ab - bc + ca) * (ab + bc - ca) * inverse) / 2;
        return new Circle((bc * ax + ca * bx + ab * cx) * inverse, (bc * ay + ca * by + ab * cy) * inverse, radius);
    }

    public static Circle IncircleOfPoints(in Point a, in Point b, in Point c)
    {
        return Incircle(a.X, a.Y, b.X, b.Y, c.X, c.Y);
    }

    public static Circle IncircleOfTriangle(in Triangle triangle)
    {
        return IncircleOfPoints(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// Used wherever only comparisons are needed, since it skips the square root.
    /// </summary>
    public static double SquaredDistance(double x1, double y1, double x2, double y2)
    {
        double dx = x1 - x2;
        double dy = y1 - y2;
        return dx * dx + dy * dy;
    }

    public static double Distance(double x1, double y1, double x2, double y2)
    {
        double dx = x1 - x2;
        double dy = y1 - y2;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Squared distance to the clamped closest point, so points beyond the ends measure to the
    /// nearer endpoint.
    /// </summary>
    public static double DistanceSqPointToSegment(double px, double py, double x1, double y1, double x2, double y2)
    {
        Point nearest = SegmentClosestPoint(x1, y1, x2, y2, px, py);
        return SquaredDistance(px, py, nearest.X, nearest.Y);
    }

    public static double DistanceSqPointToSegmentXY(double px, double py, in Point a, in Point b)
    {
        return DistanceSqPointToSegment(px, py, a.X, a.Y, b.X, b.Y);
    }

    public static double DistanceSqPointToSegmentOf(in Point point, in Point a, in Point b)
    {
        return DistanceSqPointToSegment(point.X, point.Y, a.X, a.Y, b.X, b.Y);
    }

    public static double DistanceSqPointToRectEdge(double px, double py, in Segment segment)
    {
        return DistanceSqPointToSegment(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistanceSqPointToRectEdgeOf(in Point point, in Segment segment)
    {
        return DistanceSqPointToSegment(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    /// <summary>
    /// Squared distance to the unclamped projection, that is, to the infinite line;
    /// AreCollinearByDistance relies on this.
    /// </summary>
    public static double DistanceSqPointToLine(double px, double py, double x1, double y1, double x2, double y2)
    {
        Point projected = ProjectOntoLine(x1, y1, x2, y2, px, py);
        return SquaredDistance(px, py, projected.X, projected.Y);
    }

    public static double DistanceSqPointToLineXY(double px, double py, in Point a, in Point b)
    {
        return DistanceSqPointToLine(px, py, a.X, a.Y, b.X, b.Y);
    }

    public static double DistanceSqPointToLineOf(in Point point, in Point a, in Point b)
    {
        return DistanceSqPointToLine(point.X, point.Y, a.X, a.Y, b.X, b.Y);
    }

    public static double DistanceSqPointToLineRect(double px, double py, in Segment segment)
    {
        return DistanceSqPointToLine(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistanceSqPointToLineRectOf(in Point point, in Segment segment)
    {
        return DistanceSqPointToLine(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    /// <summary>
    /// Distance to the ray: points behind the origin measure to the origin, and the projection
    /// assumes a unit direction as in RayIntersection.
    /// </summary>
    public static double DistanceSqPointToRay(double px, double py, double ox, double oy, double dx, double dy)
    {
        Point nearest = RayIntersectionValue(ox, oy, dx, dy, px, py);
        return SquaredDistance(px, py, nearest.X, nearest.Y);
    }

    public static double DistanceSqPointToRayXY(double px, double py, in Point origin, in Point direction)
    {
        return DistanceSqPointToRay(px, py, origin.X, origin.Y, direction.X, direction.Y);
    }

    public static double DistanceSqPointToRayOf(in Point point, in Point origin, in Point direction)
    {
        return DistanceSqPointToRay(point.X, point.Y, origin.X, origin.Y, direction.X, direction.Y);
    }

    /// <summary>
    /// Bounds2D supplies the ray, as origin X, Y and direction Width, Height.
    /// </summary>
    public static double DistanceSqPointToBoundsEdge(double px, double py, in Bounds2D ray)
    {
        return DistanceSqPointToRay(px, py, ray.X, ray.Y, ray.Width, ray.Height);
    }

    public static double DistanceSqPointToBoundsEdgeOf(in Point point, in Bounds2D ray)
    {
        return DistanceSqPointToRay(point.X, point.Y, ray.X, ray.Y, ray.Width, ray.Height);
    }

    /// <summary>
    /// Measures to the point that PointOnCircleTowards returns for (px, py).
    /// </summary>
    public static double DistanceSqPointToCircle(double px, double py, double cx, double cy, double radius)
    {
        Point nearest = PointOnCircleTowards(cx, cy, radius, px, py);
        return SquaredDistance(px, py, nearest.X, nearest.Y);
    }

    public static double DistanceSqPointToCircleXY(double px, double py, Circle circle)
    {
        return DistanceSqPointToCircle(px, py, circle.CenterX, circle.CenterY, circle.Radius);
    }

    public static double DistanceSqPointToCircleOf(in Point point, in Circle circle)
    {
        return DistanceSqPointToCircle(point.X, point.Y, circle.CenterX, circle.CenterY, circle.Radius);
    }

    /// <summary>
    /// When the nearest circle point falls outside the arc, the distance is measured to the arc
    /// endpoint chosen by ClosestArcIntersection.
    /// </summary>
    public static double DistanceSqPointToArc(double px, double py, in Arc2D arc)
    {
        Point nearest = ClosestArcIntersectionValue(in arc, px, py);
        return SquaredDistance(px, py, nearest.X, nearest.Y);
    }

    public static double DistanceSqPointToArcOf(in Point point, in Arc2D arc)
    {
        return DistanceSqPointToArc(point.X, point.Y, in arc);
    }

    /// <summary>
    /// Squared distance between the segments (x1,y1)-(x2,y2) and (x3,y3)-(x4,y4), found from
    /// parameters s on the first and t on the second, both clamped to 0..1, for the closest pair of
    /// points. With u and v the segment directions and w the offset between their starts, a, b, c,
    /// d and e are the dot products u·u, u·v, v·v, u·w and v·w. Each parameter is kept as numerator
    /// and denominator (sN/sD, tN/tD) so clamping can happen before any division.
    /// </summary>
    public static double DistanceSqSegmentToSegment(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
    {
        double ux = x2 - x1;
        double uy = y2 - y1;
        double vx = x4 - x3;
        double vy = y4 - y3;
        double wx = x1 - x3;
        double wy = y1 - y3;
        double a = ux * ux + uy * uy;
        double b = ux * vx + uy * vy;
        double c = vx * vx + vy * vy;
        double d = ux * wx + uy * wy;
        double e = vx * wx + vy * wy;
        // a * c - b * b is zero for parallel segments, where no single closest pair exists.
        double denominator = a * c - b * b;
        double sc, sN, tc, tN;
        double sD = denominator;
        double tD = denominator;

        // Parallel case: fix s at 0, the first segment's start, and take t for that point.
        if (MathUtil.IsZero(denominator))
        {
            sN = 0;
            sD = 1;
            tN = e;
            tD = c;
        }
        else
        {
            // Unclamped parameters of the closest points between the two infinite lines.
            sN = b * e - c * d;
            tN = a * e - b * d;
            // An s beyond either end is clamped to that end, and t is recomputed as the best point
            // on the second line for it.
            if (sN < 0)
            {
                sN = 0;
                tN = e;
                tD = c;
            }
            else if (sN > sD)
            {
                sN = sD;
                tN = e + b;
                tD = c;
            }
        }

        // If t leaves 0..1 it is clamped, and s is recomputed for that end of the second segment
        // and clamped to 0..1 in turn.
        if (tN < 0)
        {
            tN = 0;
            if (-d < 0)
            {
                sN = 0;
            }
            else if (-d > a)
            {
                sN = sD;
            }
            else
            {
                // Interior case for t = 0: s = -d / a.
                sN = -d;
                sD = a;
            }
        }
        else if (tN > tD)
        {
            tN = tD;
            if (-d + b < 0)
            {
                sN = 0;
            }
            else if (-d + b > a)
            {
                sN = sD;
            }
            else
            {
                // Interior case for t = 1: s = (b - d) / a.
                sN = -d + b;
                sD = a;
            }
        }

        // Numerators within MathUtil.IsZero give exactly 0 without dividing, which also covers a
        // zero denominator paired with a zero numerator.
        sc = MathUtil.IsZero(sN) ? 0 : sN / sD;
        tc = MathUtil.IsZero(tN) ? 0 : tN / tD;

        // Offset between the two closest points, w + sc·u - tc·v. Example: (0,0)-(2,0) and
        // (1,1)-(1,3) give s = 0.5, t = 0, an offset of (0, -1) and a result of 1.
        double dx = wx + sc * ux - tc * vx;
        double dy = wy + sc * uy - tc * vy;
        return dx * dx + dy * dy;
    }

    public static double DistanceSqSegmentToSegmentOf(in Point a, in Point b, in Point c, in Point d)
    {
        return DistanceSqSegmentToSegment(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
    }

    public static double DistanceSqRectToRect(in Segment first, in Segment second)
    {
        return DistanceSqSegmentToSegment(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2);
    }

    public static double DistancePointToSegment(double px, double py, double x1, double y1, double x2, double y2)
    {
        Point nearest = SegmentClosestPoint(x1, y1, x2, y2, px, py);
        return Distance(px, py, nearest.X, nearest.Y);
    }

    public static double DistancePointToSegmentXY(double px, double py, in Point a, in Point b)
    {
        return DistancePointToSegment(px, py, a.X, a.Y, b.X, b.Y);
    }

    public static double DistancePointToSegmentOf(in Point point, in Point a, in Point b)
    {
        return DistancePointToSegment(point.X, point.Y, a.X, a.Y, b.X, b.Y);
    }

    public static double DistancePointToRect(double px, double py, in Segment segment)
    {
        return DistancePointToSegment(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistancePointToRectOf(in Point point, in Segment segment)
    {
        return DistancePointToSegment(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistancePointToLine(double px, double py, double x1, double y1, double x2, double y2)
    {
        Point projected = ProjectOntoLine(x1, y1, x2, y2, px, py);
        return Distance(px, py, projected.X, projected.Y);
    }

    public static double DistancePointToLineXY(double px, double py, in Point a, in Point b)
    {
        return DistancePointToLine(px, py, a.X, a.Y, b.X, b.Y);
    }

    public static double DistancePointToLineOf(in Point point, in Point a, in Point b)
    {
        return DistancePointToLine(point.X, point.Y, a.X, a.Y, b.X, b.Y);
    }

    public static double DistancePointToLineRect(double px, double py, in Segment segment)
    {
        return DistancePointToLine(px, py, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistancePointToLineRectOf(in Point point, in Segment segment)
    {
        return DistancePointToLine(point.X, point.Y, segment.X1, segment.Y1, segment.X2, segment.Y2);
    }

    public static double DistancePointToRay(double px, double py, double ox, double oy, double dx, double dy)
    {
        Point nearest = RayIntersectionValue(ox, oy, dx, dy, px, py);
        return Distance(px, py, nearest.X, nearest.Y);
    }

    public static double DistancePointToRayXY(double px, double py, in Point origin, in Point direction)
    {
        return DistancePointToRay(px, py, origin.X, origin.Y, direction.X, direction.Y);
    }

    public static double DistancePointToRayOf(in Point point, in Point origin, in Point direction)
    {
        return DistancePointToRay(point.X, point.Y, origin.X, origin.Y, direction.X, direction.Y);
    }

    public static double DistancePointToBounds(double px, double py, in Bounds2D ray)
    {
        return DistancePointToRay(px, py, ray.X, ray.Y, ray.Width, ray.Height);
    }

    public static double DistancePointToBoundsOf(in Point point, in Bounds2D ray)
    {
        return DistancePointToRay(point.X, point.Y, ray.X, ray.Y, ray.Width, ray.Height);
    }

    public static double DistancePointToCircle(double px, double py, double cx, double cy, double radius)
    {
        Point nearest = PointOnCircleTowards(cx, cy, radius, px, py);
        return Distance(px, py, nearest.X, nearest.Y);
    }

    public static double DistancePointToCircleXY(double px, double py, in Circle circle)
    {
        return DistancePointToCircle(px, py, circle.CenterX, circle.CenterY, circle.Radius);
    }

    public static double DistancePointToCircleOf(in Point point, in Circle circle)
    {
        return DistancePointToCircle(point.X, point.Y, circle.CenterX, circle.CenterY, circle.Radius);
    }

    public static double DistancePointToArc(double px, double py, in Arc2D arc)
    {
        Point nearest = ClosestArcIntersectionValue(in arc, px, py);
        return Distance(px, py, nearest.X, nearest.Y);
    }

    public static double DistancePointToArcOf(in Point point, in Arc2D arc)
    {
        return DistancePointToArc(point.X, point.Y, in arc);
    }

    /// <summary>
    /// Square root of DistanceSqSegmentToSegment.
    /// </summary>
    public static double SegmentToSegmentDistance(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
    {
        return Math.Sqrt(DistanceSqSegmentToSegment(x1, y1, x2, y2, x3, y3, x4, y4));
    }

    public static double SegmentToSegmentDistanceOf(in Point a, in Point b, in Point c, in Point d)
    {
        return SegmentToSegmentDistance(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
    }

    public static double RectToRectDistance(in Segment first, in Segment second)
    {
        return SegmentToSegmentDistance(first.X1, first.Y1, first.X2, first.Y2, second.X1, second.Y1, second.X2, second.Y2);
    }

    /// <summary>
    /// Sign of the cross product of (x2 - x1, y2 - y1) and (px - x1, py - y1): positive is
    /// CounterClockwise, negative Clockwise, exactly zero Collinear. Example: (0,0), (1,0) and the
    /// point (0,1) give 1, so CounterClockwise. No tolerance is applied.
    /// </summary>
    public static Orientation Orientation(double x1, double y1, double x2, double y2, double px, double py)
    {
        double cross = (x2 - x1) * (py - y1) - (px - x1) * (y2 - y1);
        if (cross > 0) return Msf.Geometry.Orientation.CounterClockwise;
        if (cross < 0) return Msf.Geometry.Orientation.Clockwise;
        return Msf.Geometry.Orientation.Collinear;
    }

    public static Orientation OrientationToPoint(in Point a, in Point b, double px, double py)
    {
        return Orientation(a.X, a.Y, b.X, b.Y, px, py);
    }

    public static Orientation OrientationOf(in Point a, in Point b, in Point point)
    {
        return Orientation(a.X, a.Y, b.X, b.Y, point.X, point.Y);
    }

    public static Orientation RectOrientation(in Segment segment, double px, double py)
    {
        return Orientation(segment.X1, segment.Y1, segment.X2, segment.Y2, px, py);
    }

    public static Orientation RectOrientationTo(in Segment segment, in Point point)
    {
        return Orientation(segment.X1, segment.Y1, segment.X2, segment.Y2, point.X, point.Y);
    }

    public static Orientation TriangleOrientation(in Triangle triangle)
    {
        return OrientationOf(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// Same sign mapping as Orientation, except that a cross product within MathUtil.IsZero counts
    /// as Collinear.
    /// </summary>
    public static Orientation OrientationReversed(double x1, double y1, double x2, double y2, double px, double py)
    {
        double cross = (x2 - x1) * (py - y1) - (px - x1) * (y2 - y1);
        if (MathUtil.IsZero(cross)) return Msf.Geometry.Orientation.Collinear;
        if (cross > 0) return Msf.Geometry.Orientation.CounterClockwise;
        return Msf.Geometry.Orientation.Clockwise;
    }

    public static Orientation OrientationReversedTo(in Point a, in Point b, double px, double py)
    {
        return OrientationReversed(a.X, a.Y, b.X, b.Y, px, py);
    }

    public static Orientation OrientationReversedOf(in Point a, in Point b, in Point point)
    {
        return OrientationReversed(a.X, a.Y, b.X, b.Y, point.X, point.Y);
    }

    public static Orientation RectOrientationReversed(in Segment segment, double px, double py)
    {
        return OrientationReversed(segment.X1, segment.Y1, segment.X2, segment.Y2, px, py);
    }

    public static Orientation RectOrientationReversedTo(in Segment segment, in Point point)
    {
        return OrientationReversed(segment.X1, segment.Y1, segment.X2, segment.Y2, point.X, point.Y);
    }

    public static Orientation TriangleOrientationReversed(in Triangle triangle)
    {
        return OrientationReversedOf(in triangle.A, in triangle.B, in triangle.C);
    }

    /// <summary>
    /// True only when the two points lie strictly on opposite sides of the line; a point on the
    /// line gives a product of 0 and so false.
    /// </summary>
    public static bool AreOppositeSides(double x1, double y1, double x2, double y2, double ax, double ay, double bx, double by)
    {
        return (int)Orientation(x1, y1, x2, y2, ax, ay) * (int)Orientation(x1, y1, x2, y2, bx, by) == -1;
    }

    public static bool AreOppositeSidesOf(in Point lineStart, in Point lineEnd, in Point a, in Point b)
    {
        return AreOppositeSides(lineStart.X, lineStart.Y, lineEnd.X, lineEnd.Y, a.X, a.Y, b.X, b.Y);
    }

    /// <summary>
    /// Sums twice the signed shoelace area over every edge, starting with the closing edge (j =
    /// last, i = 0). Fewer than three vertices return Collinear.
    /// </summary>
    public static Orientation PolygonOrientation(IList<Point> polygon)
    {
        if (polygon.Count < 3) return Msf.Geometry.Orientation.Collinear;
        double sum = 0;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i, i++)
        {
            sum += polygon[j].X * polygon[i].Y - polygon[i].X * polygon[j].Y;
        }
        // A sum clearly below zero gives CounterClockwise; a sum at, near or above zero gives
        // Clockwise.
        if (!MathUtil.GreaterOrClose(sum, 0)) return Msf.Geometry.Orientation.CounterClockwise;
        return Msf.Geometry.Orientation.Clockwise;
    }

    /// <summary>
    /// Point3 version of PolygonOrientation using X and Y only.
    /// </summary>
    public static Orientation PolygonOrientationOfVertices(IList<Point3> polygon)
    {
        if (polygon.Count < 3) return Msf.Geometry.Orientation.Collinear;
        double sum = 0;
        for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i, i++)
        {
            sum += polygon[j].X * polygon[i].Y - polygon[i].X * polygon[j].Y;
        }
        if (!MathUtil.GreaterOrClose(sum, 0)) return Msf.Geometry.Orientation.CounterClockwise;
        return Msf.Geometry.Orientation.Clockwise;
    }

    /// <summary>
    /// Z component of (a - o) × (b - o): positive when o, a, b turn counterclockwise in
    /// Orientation's sense and zero when they are collinear. The hull routine pops points while
    /// this value is not positive.
    /// </summary>
    internal static double CrossProduct(in Point o, in Point a, in Point b)
    {
        return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
    }
}
