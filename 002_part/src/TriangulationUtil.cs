using System.Collections.Generic;
using System.Linq;
namespace Msf.Geometry;

public static class TriangulationUtil {
    // Splits a polygon outline of 2D points into triangles by clipping ears.
    // A last point that repeats the first one is ignored. Returns an empty collection
    // if there are less then 3 points or no triangulation is found.
    public static System.Collections.Generic.ICollection<Triangle> TriangulateOutline(System.Collections.Generic.IList<Point> points) {
        int count = points.Count;
        if (count < 3)
            return new System.Collections.Generic.List<Triangle>();
        Point first = points[0];

        Point last = points.Last();
        if (Point.b(in first, in last)) {
            --count;
            if (count < 3)
                return new System.Collections.Generic.List<Triangle>();
        }

        // Initialize an array of size count with ints. Use the order in that array
        // to track which points are still part of the outline.
        int[] numArray1 = new int[count];
        // Filling forward or reversed gives one winding direction whatever the input order. The
        // positive-area test in IsEar depends on it.
        if (GeometryHelpers.PolygonOrientation(points) == Orientation.a) {
            for (int index = 0; index < count; ++index)
                numArray1[index] = index;
        } else {
            for (int index = 0; index < count; ++index)
                numArray1[index] = count - 1 - index;
        }
        System.Collections.Generic.List<Triangle> triangleCollection = new System.Collections.Generic.List<Triangle>();
        // This is the retry budget. Two full passes without a clip mean no ear is found, and the
        // triangles gathered so far are discarded. With 5 points left that is 10 tries.
        int num1 = 2 * count;
        // Starting here makes the first tested corner position 0, with neighbours count - 1 and 1.
        int index2 = count - 1;
        while (count > 2) {
            if (num1-- <= 0)
                return new System.Collections.Generic.List<Triangle>();
            int num4 = index2;
            // After a clip, index2 can equal the new count, so it wraps to 0.
            if (count <= num4)
                num4 = 0;
            index2 = num4 + 1;
            if (count <= index2)
                index2 = 0;
            int num5 = index2 + 1;
            if (count <= num5)
                num5 = 0;
            if (IsEar(num4, index2, num5, count, numArray1, points)) {
                // Vertices are taken in walking order, so every triangle has the same winding.
                triangleCollection.Add(new Triangle(points[numArray1[num4]], points[numArray1[index2]], points[numArray1[num5]]));
                int index3 = index2;
                // Shifting the tail left keeps the remaining outline in order, so neighbours stay
                // adjacent.
                for (int index4 = index2 + 1; index4 < count; ++index4) {
                    numArray1[index3] = numArray1[index4];
                    ++index3;
                }
                --count;
                num1 = 2 * count;
            }
        }
        return triangleCollection;
    }

    // Splits a polygon outline of 3D points into triangles by clipping ears,
    // using the X and Y coordinates. A last point that repeats the first one is ignored.
    // Returns an empty collection if there are less then 3 points or no triangulation is found.
    public static System.Collections.Generic.ICollection<Triangle2> TriangulateSurface(System.Collections.Generic.IList<Point3> points) {
        int count = points.Count;
        if (count < 3)
            return new System.Collections.Generic.List<Triangle2>();
        Point3 first = points[0];

        Point3 last = points.Last();
        if (Point3.c(in first, in last)) {
            --count;
            if (count < 3)
                return new System.Collections.Generic.List<Triangle2>();
        }

        // Initialize an array of size count with ints. Use the order in that array
        // to track which points are still part of the outline.
        int[] numArray1 = new int[count];
        if (GeometryHelpers.PolygonOrientationOfVertices(points) == Orientation.a) {
            for (int index = 0; index < count; ++index)
                numArray1[index] = index;
        } else {
            for (int index = 0; index < count; ++index)
                numArray1[index] = count - 1 - index;
        }
        System.Collections.Generic.List<Triangle2> triangleCollection = new System.Collections.Generic.List<Triangle2>();
        int num1 = 2 * count;
        int index2 = count - 1;
        while (count > 2) {
            if (num1-- <= 0)
                return new System.Collections.Generic.List<Triangle2>();
            int num4 = index2;
            if (count <= num4)
                num4 = 0;
            index2 = num4 + 1;
            if (count <= index2)
                index2 = 0;
            int num5 = index2 + 1;
            if (count <= num5)
                num5 = 0;
            if (IsEar3(num4, index2, num5, count, numArray1, points)) {
                triangleCollection.Add(new Triangle2(points[numArray1[num4]], points[numArray1[index2]], points[numArray1[num5]]));
                int index3 = index2;
                for (int index4 = index2 + 1; index4 < count; ++index4) {
                    numArray1[index3] = numArray1[index4];
                    ++index3;
                }
                --count;
                num1 = 2 * count;
            }
        }
        return triangleCollection;
    }

    // Checks whether the corner made up of the points at positions p1, p2 and p3
    // of the indexer is an ear: it must turn the right way and no other remaining
    // point may lie inside its triangle.
    private static bool IsEar(int p1, int p2, int p3, int length, int[] indexer, System.Collections.Generic.IList<Point> points) {
        Point point1 = points[indexer[p1]], point2 = points[indexer[p2]], point3 = points[indexer[p3]];

        // Twice the signed triangle area. If it is very small or negative, the corner
        // cannot be clipped.
        if ((point2.fge - point1.fge) * (point3.j - point1.j) - (point2.j - point1.j) * (point3.fge - point1.fge) < 1E-10)
            return false;

        // Only positions below length are still on the outline, so clipped points are not tested.
        for (int index = 0; index < length; ++index) {
            if (index != p1 && index != p2 && index != p3) {
                Point other = points[indexer[index]];
                if (GeometryHelpers.SegmentsStraddleOf(in other, in point1, in point2, in point3))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// This is the same test as IsEar, on the X and Y coordinates only. An outline whose XY
    /// projection is a line has no corner with positive area, so TriangulateSurface returns an
    /// empty collection.
    /// </summary>
    private static bool IsEar3(int p1, int p2, int p3, int length, int[] indexer, System.Collections.Generic.IList<Point3> points) {
        Point3 point1 = points[indexer[p1]], point2 = points[indexer[p2]], point3 = points[indexer[p3]];

        // Twice the signed triangle area. If it is very small or negative, the corner
        // cannot be clipped.
        if ((point2.fhr - point1.fhr) * (point3.fhs - point1.fhs) - (point2.fhs - point1.fhs) * (point3.fhr - point1.fhr) < 1E-10)
            return false;

        for (int index = 0; index < length; ++index) {
            if (index != p1 && index != p2 && index != p3) {
                Point3 other = points[indexer[index]];
                if (GeometryHelpers.SegmentsStraddle(other.fhr, other.fhs, point1.fhr, point1.fhs, point2.fhr, point2.fhs, point3.fhr, point3.fhs))
                    return false;
            }
        }
        return true;
    }
}
