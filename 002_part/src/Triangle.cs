using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>A triangle in the x-y plane.</summary>
public struct Triangle
{
    public Point A;
    public Point B;
    public Point C;

    public Triangle(in Point a, in Point b, in Point c) { A = a; B = b; C = c; }

    /// <summary>The edges AB, BC and CA.</summary>
    public IEnumerable<Segment> Edges
    {
        get
        {
            yield return new Segment(in A, in B);
            yield return new Segment(in B, in C);
            yield return new Segment(in C, in A);
        }
    }

    public Point Centroid => new Point((A.X + B.X + C.X) / 3, (A.Y + B.Y + C.Y) / 3);

    /// <summary>Edge 0 is AB, 1 is BC, 2 is CA.</summary>
    public static Segment EdgeOf(in Triangle triangle, int index)
    {
        switch (index)
        {
            case 0: return new Segment(in triangle.A, in triangle.B);
            case 1: return new Segment(in triangle.B, in triangle.C);
            case 2: return new Segment(in triangle.C, in triangle.A);
            default: throw new System.ArgumentOutOfRangeException(nameof(index));
        }
    }

    /// <summary>True when (x, y) is inside or on the triangle.</summary>
    public static bool Contains(in Triangle triangle, double x, double y) => GeometryHelpers.SegmentsStraddleTriangle(x, y, in triangle);
}

/// <summary>A quadrilateral in the x-y plane with corners A, B, C, D in order.</summary>
public struct Quad
{
    public Point A;
    public Point B;
    public Point C;
    public Point D;

    public Quad(in Point a, in Point b, in Point c, in Point d) { A = a; B = b; C = c; D = d; }

    /// <summary>The axis-aligned quad with corners min, (max.X, min.Y), max, (min.X, max.Y).</summary>
    public Quad(in Point min, in Point max) : this(min, new Point(max.X, min.Y), max, new Point(min.X, max.Y)) { }

    public Point this[int index]
    {
        get
        {
            switch (index)
            {
                case 0: return A;
                case 1: return B;
                case 2: return C;
                case 3: return D;
                default: throw new System.ArgumentOutOfRangeException(nameof(index));
            }
        }
    }

    /// <summary>The edges AB, BC, CD and DA.</summary>
    public IEnumerable<Segment> Edges
    {
        get
        {
            for (int i = 0; i < 4; i++)
                yield return EdgeOf(in this, i);
        }
    }

    public static Segment EdgeOf(in Quad quad, int index) => new Segment(quad[index], quad[(index + 1) % 4]);

    /// <summary>True when (x, y) is inside or on the quad.</summary>
    public static bool Contains(in Quad quad, double x, double y) => GeometryHelpers.FiveSegmentOrientationTestQuad(x, y, in quad);
}
