/*
 * Closed point sequences: segments and perimeter wrap from the last point back to the first, and
 * Segments yields one segment per point through GetSegment.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

public class Polygon2
    : PointList2
{
    public Polygon2()
    {
    }

    public Polygon2(int capacity)
        : base(capacity)
    {
    }

    public Polygon2(IEnumerable<Point3> points)
    {
        c(points);
    }

    public IEnumerable<Box32> Segments
    {
        get
        {
            for (var i = 0;
                 i < Count;
                 i++)
                yield return GetSegment(i);
        }
    }

    public double Perimeter
    {
        get
        {
            var sum = 0d;
            // Adds Point3.i for each adjacent pair plus the closing pair; 4 points give pairs 0-1,
            // 1-2, 2-3 and 3-0, and no points give 0.
            for (var i = 0;
                 i < Count;
                 i++)
                sum += Point3.i(this[i], this[i < Count - 1
                                       ? i + 1
                                       : 0]);

            return sum;
        }
    }

    public Box32 GetSegment(int index)
    {
        if (index >= Count)
            throw new ArgumentOutOfRangeException(Messages.a(37206));

        var next = index;
        // The last index wraps to 0, so with a single point its segment pairs that point with
        // itself.
        if (index >= Count - 1)
            next = 0;
        else
            next = index + 1;

        return new Box32(this[index],
                      this[next]);
    }

    public override string ToString()
    {
        return string.Format(Messages.a(37339), Count);
    }
}
