/*
 * Approximates the pole of inaccessibility of a polygon by a grid-and-subdivide search. Both entry
 * points take the bounding rectangle and return its center for polygons with fewer than four
 * points. Otherwise they pass a centroid to Search as the first candidate. Search covers the
 * bounds with square cells and keeps the cell with the greatest signed distance to the outline. It
 * splits a cell into four only while that cell could still beat the best by more than the
 * precision. Cells accept either point-list type through an object parameter.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>
/// Finds poles of inaccessibility of polygons
/// </summary>
public static class PoleFinder
{
    /// <summary>
    /// Finds the pole of inaccessibility of the specified polygon, the inner point most distant from the polygon outline, to the given precision.
    /// </summary>
    public static Point FindPole(System.Collections.Generic.IList<Point> polygon, double precision = 1.0)
    {
        Rectangle bounds = GeometryHelpers.PointsToSegment(polygon);
        if (polygon.Count < 4) return bounds.Center;

        return Search(polygon, bounds, GeometryHelpers.PolygonCentroid(polygon), precision);
    }

    /// <summary>
    /// Finds the pole of inaccessibility of the specified polygon (with z coordinates), the inner point most distant from the polygon outline, to the given precision. Convex polygons yield their centroid.
    /// </summary>
    public static Point FindPole2(System.Collections.Generic.IList<Point3> polygon, double precision = 1.0)
    {
        Box3 box = BoxMath.BoundsOfPoints(in polygon);
        Rectangle bounds = BoxMath.ToRectangle(in box);
        // A count under four returns the bounding-box center without any distance test.
        if (polygon.Count < 4) return bounds.Center;

        // A convex outline returns its vertex centroid directly and skips the cell search.
        if (GeometryHelpers.IsConvexPolygonOfVertices(polygon))
            return GeometryHelpers.PolygonCentroidOfVertices(polygon);
        return Search(polygon, bounds, GeometryHelpers.PolygonCentroidOfVertices(polygon), precision);
    }

    internal static Point Search(object polygon, in Rectangle bounds, in Point start, double precision)
    {
        Rectangle area = bounds;

        // The shorter side sets the cell size. For 10×4 bounds, cellSize is 4 and h is 2, giving
        // one row of three cells centered at Min.X+2, +6 and +10. The last cell reaches past the
        // bounds.
        double cellSize = System.Math.Min(area.Width, area.Height);
        // Zero width or height, as for collinear points, yields no cells, so the center is
        // returned.
        if (MathUtil.IsZero(cellSize)) return area.Center;

        double h = cellSize / 2;

        var queue = new System.Collections.Generic.Queue<Cell>();
        for (double x = bounds.Min.X; x < bounds.Max.X; x += cellSize)
        {
            for (double y = bounds.Min.Y; y < bounds.Max.Y; y += cellSize)
            {
                queue.Enqueue(new Cell(x + h, y + h, h, polygon));
            }
        }

        // A half-size of zero makes the start cell a candidate only.
        Cell best = new Cell(start.X, start.Y, 0, polygon);

        Rectangle centerArea = bounds;
        // The bounds center is also tried as a candidate before any cell is processed.
        Cell centerCell = new Cell(centerArea.Center.X, centerArea.Center.Y, 0, polygon);
        if (centerCell.Distance > best.Distance)
        {
            best = centerCell;
        }

        // The queue is FIFO, so cells are refined level by level, coarse cells first.
        while (queue.Count > 0)
        {
            Cell c = queue.Dequeue();

            if (c.Distance > best.Distance)
            {
                best = c;
            }

            // For example, with distance 3, half-size 2 and best 5, the potential is about 5.83.
            // With precision 1 that cell is dropped, since 0.83 ≤ 1.
            if (c.MaxPotential - best.Distance <= precision) continue;

            // The four children are quarters of the cell, each with half the parent's half-size.
            h = c.HalfSize / 2;
            queue.Enqueue(new Cell(c.X - h, c.Y - h, h, polygon));
            queue.Enqueue(new Cell(c.X + h, c.Y - h, h, polygon));
            queue.Enqueue(new Cell(c.X - h, c.Y + h, h, polygon));
            queue.Enqueue(new Cell(c.X + h, c.Y + h, h, polygon));
        }

        return new Point(best.X, best.Y);
    }

    private class Cell
    {
        private readonly double x;
        private readonly double y;
        private readonly double halfSize;
        private readonly double distance;
        private readonly double maxPotential;

        internal Cell(double x, double y, double halfSize, object polygon)
        {
            this.x = x;
            this.y = y;
            this.halfSize = halfSize;
            this.distance = SignedDistance(x, y, polygon);
            // Distance changes by at most the distance moved, so adding the half-diagonal bounds
            // the best distance anywhere in the cell.
            this.maxPotential = this.Distance + halfSize * System.Math.Sqrt(2);
        }

        internal double X
        {
            get { return this.x; }
        }

        internal double Y
        {
            get { return this.y; }
        }

        internal double HalfSize
        {
            get { return this.halfSize; }
        }

        internal double Distance
        {
            get { return this.distance; }
        }

        internal double MaxPotential
        {
            get { return this.maxPotential; }
        }

        /// <summary>
        /// Signed distance from point to polygon outline (negative if point is outside).
        /// </summary>
        private static double SignedDistance(double x, double y, object polygon)
        {
            bool inside = false;
            double minDistSq = double.MaxValue;

            // Point3 lists are handled by their XY projection. Any other type reaches the throw
            // below.
            if (!(polygon is System.Collections.Generic.IList<Point> points))
            {
                if (polygon is System.Collections.Generic.IList<Point3> points3)
                {
                    int i, j;
                    int count;

                    count = points3.Count;

                    // j starts at the last index, so the closing edge from the last to the first
                    // vertex is included.
                    for (i = 0, j = count - 1; i < count; j = i++)
                    {
                        Point3 current = points3[i], previous = points3[j];
                        var a = current.XY;
                        var b = previous.XY;
                        // This is a ray-cast test: each edge that straddles y and crosses to the
                        // right of x flips the parity. The straddle check guarantees a.Y ≠ b.Y, so
                        // the division is defined.
                        if ((a.Y > y) != (b.Y > y) && (x <
                                (b.X - a.X)*(y - a.Y)/(b.Y - a.Y) + a.X))
                        {
                            inside = !inside;
                        }
                        minDistSq = System.Math.Min(minDistSq, GeometryHelpers.DistanceSqPointToSegmentXY(x, y, a, b));
                    }
                }
                else
                {
                    throw new ArgumentException(Messages.Get(37480));
                }
            }
            else
            {
                int i, j;
                int count;

                count = points.Count;

                for (i = 0, j = count - 1; i < count; j = i++)
                {
                    Point a = points[i], b = points[j];
                    if ((a.Y > y) != (b.Y > y) && (x <
                            (b.X - a.X)*(y - a.Y)/(b.Y - a.Y) + a.X))
                    {
                        inside = !inside;
                    }
                    minDistSq = System.Math.Min(minDistSq, GeometryHelpers.DistanceSqPointToSegmentXY(x, y, a, b));
                }
            }

            // A point on the outline returns zero whatever the parity.
            if (minDistSq == 0) return 0;
            {
                return (inside ? 1 : -1) * System.Math.Sqrt(minDistSq);
            }
        }
    }
}
