using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>A list of points in the x-y plane; base of Polygon and Polyline.</summary>
public class PointList : List<Point>
{
    public PointList() { }
    public PointList(int capacity) : base(capacity) { }

    public Point Last => this[Count - 1];

    public void Coords(IEnumerable<Point> points) => AddRange(points);
}

/// <summary>A list of points in space; base of Polygon2 and Polyline2.</summary>
public class PointList2 : List<Point3>
{
    public PointList2() { }
    public PointList2(int capacity) : base(capacity) { }

    public void c(IEnumerable<Point3> points) => AddRange(points);
}
