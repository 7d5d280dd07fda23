/*
 * The tests run the 2-D routines of Msf.Geometry on a 4-by-4 square, an L of arm width 2 and small
 * hand-built point sets, so that each expected value can be worked out by hand. Degenerate inputs
 * (empty, single, collinear) are checked beside the normal ones.
 */
using System.Collections.Generic;
using System.Linq;
using Msf.Geometry;
using Xunit;

namespace ZalriZo.Tests.Geometry
{
    /// <summary>2-D hulls, areas, containment, intersections, fits, poles, triangulation and DMS text of Msf.Geometry.</summary>
    public class PlanarGeometryTests
    {
        static Point P(double x, double y) => new Point(x, y);

        // An L of arm width 2: its centroid (3.2, 3.2) lies outside it.
        static readonly Point[] L = { P(0, 0), P(10, 0), P(10, 2), P(2, 2), P(2, 10), P(0, 10) };
        static readonly Point[] Square = { P(0, 0), P(4, 0), P(4, 4), P(0, 4) };

        [Fact]
        public void Hull_area_and_containment()
        {
            // (2, 2) and (1, 3) lie inside the square and (4, 2) lies on its right edge, so a
            // 4-point hull means edge points are dropped too.
            var hull = GeometryHelpers.HullOfPoints(Square.Concat(new[] { P(2, 2), P(1, 3), P(4, 2) }));
            Assert.Equal(4, hull.Count);
            Assert.Equal(16, GeometryHelpers.PolygonArea(hull), 9);
            // The L is a 10-by-2 foot plus a 2-by-8 upright, 20 + 16 = 36; its sides 10 + 2 + 8 +
            // 8 + 2 + 10 give the perimeter of 40.
            Assert.Equal(36, new Polygon(L).Area, 9);
            Assert.Equal(40, new Polygon(L).Perimeter, 9);
            Assert.True(new Polygon(L).ContainsXY(1, 9));
            Assert.False(new Polygon(L).ContainsXY(5, 5));
        }

        [Fact]
        public void Empty_one_and_two_point_lists()
        {
            // A hull of no points is empty and of one point is that point; two points enclose
            // nothing, so area, containment and triangles all come out zero or empty.
            Assert.Empty(GeometryHelpers.HullOfPoints(new Point[0]));
            Assert.Single(GeometryHelpers.HullOfPoints(new[] { P(3, 4) }));
            Assert.Equal(0, GeometryHelpers.PolygonArea(new[] { P(0, 0), P(1, 1) }));
            Assert.False(GeometryHelpers.IsXYInPolygon(0, 0, new[] { P(0, 0), P(1, 1) }));
            Assert.Empty(TriangulationUtil.TriangulateOutline(new[] { P(0, 0), P(1, 1) }));
            Assert.Equal(Orientation.Collinear, GeometryHelpers.PolygonOrientation(new Point[0]));
        }

        [Fact]
        public void Segments_cross_touch_or_miss_and_parallel_lines_never_meet()
        {
            Assert.True(Intersections.IntersectSegmentPair(new Segment(0, 0, 2, 2), new Segment(0, 2, 2, 0), out var hit));
            Assert.Equal(P(1, 1), hit);
            // Touching at an end point is a hit.
            Assert.True(Intersections.IntersectSegmentPair(new Segment(0, 0, 2, 0), new Segment(2, 0, 2, 5), out hit));
            Assert.Equal(P(2, 0), hit);
            // A crossing at the first segment's own start lies on it.
            Assert.True(Intersections.SegmentCrossesSegment(new Segment(0, 0, 2, 0), new Segment(0, -1, 0, 1), out hit));
            // The second line, y = 2 − 0.75x, meets y = x at x ≈ 1.14, past the first segment's
            // end at x = 1, so the pair misses.
            Assert.False(Intersections.IntersectSegmentPair(new Segment(0, 0, 1, 1), new Segment(0, 2, 2, 0.5), out _));
            Assert.False(Intersections.IntersectLinesScalar(0, 0, 1, 1, 0, 1, 1, 2, out _));
            // y = x and y = 4 − x meet at (2, 2), beyond both given point pairs, so these are
            // whole lines, not segments.
            Assert.True(Intersections.IntersectLinesScalar(0, 0, 1, 1, 0, 4, 1, 3, out hit));
            Assert.Equal(P(2, 2), hit);
            Assert.Equal(1, GeometryHelpers.DistancePointToSegment(1, 1, 0, 0, 2, 0), 9);
        }

        [Fact]
        public void Points_on_an_edge_are_inside_triangles_and_quads()
        {
            var triangle = new Triangle(P(0, 0), P(4, 0), P(0, 4));
            // (2, 0) lies on the bottom edge and (2, 2) on the long edge x + y = 4; (3, 3) lies
            // past it.
            Assert.True(Triangle.Contains(triangle, 2, 0));
            Assert.True(Triangle.Contains(triangle, 2, 2));
            Assert.True(Triangle.Contains(triangle, 1, 1));
            Assert.False(Triangle.Contains(triangle, 3, 3));
            var quad = new Quad(P(0, 0), P(4, 4));
            Assert.True(Quad.Contains(quad, 4, 2));
            Assert.False(Quad.Contains(quad, 5, 2));
            Assert.True(GeometryHelpers.IsPointInRect(4, 0, 0, 0, 4, 4));
        }

        [Fact]
        public void Line_fit_through_the_reset_point_and_its_degenerate_cases()
        {
            // All three points lie on y = 2x + 1, which passes through the constructor's point (0,
            // 1), so the fit gives slope 2 and 2·3 + 1 = 7 at x = 3.
            var fit = new LineFitter(0, 1);
            foreach (var p in new[] { P(1, 3), P(2, 5), P(-1, -1) }) fit.AddPoint(p);
            Assert.True(fit.TryFit());
            Assert.Equal(2, fit.Slope, 9);
            Assert.Equal(7, fit.Predict(3), 9);

            var single = new LineFitter(0, 0);
            single.AddSample(1, 1);
            Assert.False(single.TryFit());

            // Two samples at the same x make a vertical line: the fit succeeds but is flagged
            // degenerate.
            var vertical = new LineFitter(0, 0);
            vertical.AddSample(0, 1);
            vertical.AddSample(0, 2);
            Assert.True(vertical.TryFit());
            Assert.True(vertical.IsDegenerate);
        }

        [Fact]
        public void Plane_fit_recovers_a_tilted_plane()
        {
            // The samples lie on z = x + 2y, so z at (2, 3) is 2 + 6 = 8, and (4, 1, 6), with 4 +
            // 2 = 6, lies on the fitted plane.
            var fit = new PlaneFitter(0, 0, 0);
            foreach (var (x, y) in new[] { (1.0, 0.0), (0.0, 1.0), (1.0, 1.0), (2.0, -1.0), (-3.0, 2.0) })
                fit.AddSample(x, y, x + 2 * y);
            Assert.True(fit.TryFit());
            Assert.Equal(8, fit.ZAt(2, 3), 6);
            Assert.Equal(0, BoxMath.PlaneDistance(new Point3(4, 1, 6), fit.Plane), 9);

            // With a single sample the fit fails and ZAt falls back to 0.
            var single = new PlaneFitter(0, 0, 0);
            single.AddSample(1, 1, 1);
            Assert.False(single.TryFit());
            Assert.Equal(0, single.ZAt(5, 5));
        }

        [Fact]
        public void Pole_of_inaccessibility_lies_in_the_widest_part()
        {
            Point pole = PoleFinder.FindPole(L, 0.01);
            Assert.True(new Polygon(L).ContainsPoint(pole));
            double clearance = new Polygon(L).Edges.Min(e => GeometryHelpers.DistancePointToSegment(pole.X, pole.Y, e.X1, e.Y1, e.X2, e.Y2));
            // The arms give 1; the corner square gives 2√2/(1+√2) ≈ 1.17.
            Assert.InRange(clearance, 1.15, 1.18);
            // Fewer than four points give the centre of the bounds.
            Assert.Equal(P(2, 1), PoleFinder.FindPole(new[] { P(0, 0), P(4, 0), P(0, 2) }));
        }

        [Fact]
        public void Ear_clipping_covers_the_outline_in_either_winding()
        {
            // The L forward, reversed, and closed by repeating its first point must each give 6 −
            // 2 = 4 triangles adding up to 36, so a repeated closing point is not a seventh
            // corner.
            foreach (var outline in new[] { L.ToList(), L.Reverse().ToList(), L.Concat(new[] { L[0] }).ToList() })
            {
                var triangles = TriangulationUtil.TriangulateOutline(outline);
                Assert.Equal(4, triangles.Count);
                Assert.Equal(36, triangles.Sum(t => GeometryHelpers.PolygonArea(new[] { t.A, t.B, t.C })), 9);
            }
            // Four points on one line have no area and give no triangles.
            Assert.Empty(TriangulationUtil.TriangulateOutline(new[] { P(0, 0), P(1, 1), P(2, 2), P(3, 3) }));
        }

        /// <summary>
        /// 0.665278 × 60 = 39.917′ and 0.917 × 60 ≈ 55.0″; in the last case 59.9996″ rounds to 60″
        /// and carries up to 1°0′00″, seconds keeping two digits.
        /// </summary>
        [Theory]
        [InlineData(12.665278, 0, "12°39′55″")]
        [InlineData(12.665278, 2, "12°39′55.00″")]
        [InlineData(0.9999999, 0, "1°0′00″")]
        public void Degrees_format_as_degrees_minutes_seconds(double degrees, int digits, string text)
        {
            Assert.Equal(text, Coordinates.FormatDms(degrees, digits));
        }

        [Fact]
        public void Packed_dms_reads_back_to_degrees()
        {
            // Packed 12.3955 reads as 12°39′55″, that is 12 + 39/60 + 55/3600 = 12.665278; a
            // negative value comes back negative whichever flag is passed.
            Assert.Equal(12.665278, Coordinates.FromPackedDms(12.3955, true), 6);
            Assert.Equal(-12.665278, Coordinates.FromPackedDms(-12.3955, true), 6);
            Assert.Equal(-12.665278, Coordinates.FromPackedDms(-12.3955, false), 6);
            Assert.Equal(12.3955, Coordinates.ToPackedDms(12.665278), 4);
            Assert.Equal(12.665278, Coordinates.ParseCoordinate("12°39′55″"), 6);
            Assert.Equal(0, Coordinates.ParseCoordinate("abc"));
        }
    }
}
