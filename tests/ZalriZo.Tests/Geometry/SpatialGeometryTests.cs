/*
 * The tests check the 3-D distance, projection and collision routines of Msf.Geometry on a segment
 * along the x axis, a plane at z = 1 and a right triangle in z = 0, each expected point worked out
 * by hand.
 */
using Msf.Geometry;
using Xunit;

namespace ZalriZo.Tests.Geometry
{
    /// <summary>3-D distances, projections and collision tests of Msf.Geometry.</summary>
    public class SpatialGeometryTests
    {
        static void Near(double x, double y, double z, Point3 p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }

        static Point3 P(double x, double y, double z) => new Point3(x, y, z);

        static readonly Triangle2 Floor = new Triangle2(P(0, 0, 0), P(4, 0, 0), P(0, 4, 0));

        [Fact]
        public void Distances_and_projections_of_segments_planes_boxes_and_triangles()
        {
            var segment = new Box32(P(0, 0, 0), P(2, 0, 0));
            Assert.Equal(1, BoxMath.DistanceToSegmentFromPoint(P(1, 1, 0), segment), 9);
            // (3, 1, 0) lies past the segment's end, so its distance is to (2, 0, 0): √(1 + 1).
            Assert.Equal(System.Math.Sqrt(2), BoxMath.DistanceToSegmentFromPoint(P(3, 1, 0), segment), 9);
            // The projection is not held to the segment: (3, 0, 0) lies past its end.
            Near(3, 0, 0, BoxMath.ProjectPointOnSegmentVector(segment, P(3, 1, 0)));
            // The second segment crosses over x = 1 one unit above, so the nearest points are (1,
            // 0, 0) and (1, 0, 1).
            Assert.Equal(1, BoxMath.DistanceBetweenSegmentPairs(segment, new Box32(P(1, -1, 1), P(1, 1, 1))), 9);

            var plane = new Plane(P(0, 0, 1), P(1, 0, 1), P(0, 1, 1));
            Near(5, 6, 1, BoxMath.PlaneProjectPointVector(plane, P(5, 6, 7)));
            // The point is 6 above the plane, and the expected 36 is 6².
            Assert.Equal(36, BoxMath.PlaneDistance(P(5, 6, 7), plane), 9);
            Assert.Equal(Orientation.On, BoxMath.PlaneSideOfVector(plane, P(3, 3, 1)));
            Assert.NotEqual(BoxMath.PlaneSideOfVector(plane, P(0, 0, 2)), BoxMath.PlaneSideOfVector(plane, P(0, 0, 0)));

            Near(1, 0.5, 0, BoxMath.ClampPointToBoxBoundsVector(new Box3(0, 0, 0, 1, 1, 1), P(3, 0.5, -2)));
            Near(1, 1, 0, BoxMath.TriangleClosestPointCoords(Floor, 1, 1, 5));
            // (3, 3) lies past the long edge, nearest to it at (2, 2); (−1, −1) maps to the corner
            // and (2, −3) to the bottom edge at (2, 0).
            Near(2, 2, 0, BoxMath.TriangleClosestPointCoords(Floor, 3, 3, 0));
            Near(0, 0, 0, BoxMath.TriangleClosestPointCoords(Floor, -1, -1, 0));
            Near(2, 0, 0, BoxMath.TriangleClosestPointCoords(Floor, 2, -3, 1));
            // A right triangle's circumcentre is the middle of its long side, ((4 + 0)/2, (0 +
            // 4)/2) = (2, 2).
            Near(2, 2, 0, BoxMath.TriangleCircumcenter(P(0, 0, 0), P(4, 0, 0), P(0, 4, 0)));
        }

        [Fact]
        public void Segment_pairs_meet_only_where_they_touch_and_parallel_ones_by_distance()
        {
            Assert.True(CollisionTests.SegmentSegmentIntersect(new Box32(P(0, 0, 0), P(2, 2, 0)), new Box32(P(0, 2, 0), P(2, 0, 0)), out var mid));
            Near(1, 1, 0, mid);
            var first = new Box32(P(0, 0, 0), P(2, 0, 0));
            var parallel = new Box32(P(0, 1, 0), P(2, 1, 0));
            // The parallel segments lie 1 apart and never touch; with a tolerance of 1 they count
            // as meeting, midway between their starts (0, 0, 0) and (0, 1, 0).
            Assert.False(CollisionTests.SegmentSegmentIntersect(first, parallel, out _));
            Assert.True(CollisionTests.SegmentSegmentIntersect(first, parallel, out mid, 1));
            Near(0, 0.5, 0, mid);
            // A point on the segment's own start lies on it.
            Assert.True(BoxMath.IsPointTouchingTriangle(P(0, 0, 0), first));
            // A zero-length first segment is a point, projected onto the second.
            Assert.True(CollisionTests.SegmentSegmentIntersect(new Box32(P(1, 0, 0), P(1, 0, 0)), first, out mid));
            Near(1, 0, 0, mid);
        }

        [Fact]
        public void Segments_and_rays_hit_triangles_planes_and_each_other()
        {
            // A vertical segment through (1, 1) crosses the floor inside the triangle; the misses
            // lie wholly above it, pass outside the long edge at (3, 3), or run parallel at z = 1.
            Assert.True(CollisionTests.SegmentTriangleIntersect(new Box32(P(1, 1, -1), P(1, 1, 1)), Floor, out var hit));
            Near(1, 1, 0, hit);
            Assert.False(CollisionTests.SegmentTriangleIntersect(new Box32(P(1, 1, 1), P(1, 1, 2)), Floor, out _));
            Assert.False(CollisionTests.SegmentTriangleIntersect(new Box32(P(3, 3, -1), P(3, 3, 1)), Floor, out _));
            Assert.False(CollisionTests.SegmentTriangleIntersect(new Box32(P(0, 0, 1), P(1, 1, 1)), Floor, out _));
            // On an edge counts.
            Assert.True(CollisionTests.SegmentHitsTriangle(new Box32(P(2, 0, -1), P(2, 0, 1)), Floor));

            var plane = new Plane(P(0, 0, 1), P(0, 0, 1));
            // A ray from (0, 0, 5) is expected to hit the plane when heading down and to miss when
            // heading up or sideways.
            Assert.True(CollisionTests.RayHitsPlane(new Pose(P(0, 0, 5), P(0, 0, -1)), plane));
            Assert.False(CollisionTests.RayHitsPlane(new Pose(P(0, 0, 5), P(0, 0, 1)), plane));
            Assert.False(CollisionTests.RayHitsPlane(new Pose(P(0, 0, 5), P(1, 0, 0)), plane));

            // The ray along +x from (−5, 0, 0) crosses the segment on the y axis at the origin but
            // passes below the segment from y = 1 to 2.
            Assert.True(CollisionTests.SegmentRayIntersect(new Box32(P(0, -1, 0), P(0, 1, 0)), new Pose(P(-5, 0, 0), P(1, 0, 0)), out hit));
            Near(0, 0, 0, hit);
            Assert.False(CollisionTests.SegmentRayIntersect(new Box32(P(0, 1, 0), P(0, 2, 0)), new Pose(P(-5, 0, 0), P(1, 0, 0)), out _));
        }

        [Fact]
        public void Spheres_and_boxes_overlap_when_they_share_space()
        {
            var unit = new Sphere(P(0, 0, 0), 1);
            // Centres 2 apart with radii summing to 2 just touch, which counts as overlap.
            Assert.True(CollisionTests.SpheresOverlap(unit, new Sphere(P(2, 0, 0), 1)));
            Assert.False(CollisionTests.SpheresOverlap(unit, new Sphere(P(2.1, 0, 0), 1)));
            Assert.True(CollisionTests.BoxesOverlap(new Box3(0, 0, 0, 2, 2, 2), new Box3(1, 1, 1, 3, 3, 3)));
            Assert.False(CollisionTests.BoxesOverlap(new Box3(0, 0, 0, 1, 1, 1), new Box3(2, 0, 0, 3, 1, 1)));
            Assert.True(unit.Contains(P(0.5, 0.5, 0.5)));
            // (0.5, 0.5, 0.5) is √0.75 ≈ 0.87 from the centre; (1, 1, 0) is √2 away, outside the
            // radius of 1.
            Assert.False(unit.Contains(P(1, 1, 0)));
        }
    }
}
