/*
 * Open point sequences with one segment fewer than points; Segments, Length and GetSegment all
 * stop at the last point without wrapping back to the first.
 */
using System;
using System.Collections.Generic;
namespace Msf.Geometry;

public class Polyline2
    : PointList2
{
    public Polyline2()
    {
    }

    public Polyline2(int capacity)
        : base(capacity)
    {
    }

    public Polyline2(IEnumerable<Point3> points)
    {
        c(points);
    }

    public IEnumerable<Box32> Segments
    {
        get
        {
            for (var i = 0;
                 i < Count - 1;
                 i++)
                yield return GetSegment(i);
        }
    }

    public double Length
    {
        get
        {
            var sum = 0d;
            // Sums Point3.i over adjacent pairs only, so 3 points give two terms and fewer than
            // two give 0.
            for (var i = 0;
                 i < Count - 1;
                 i++)
                sum += Point3.i(this[i], this[i + 1]);

            return sum;
        }
    }

    public Box32 GetSegment(int index)
    {
        // Valid indices run only to Count - 2, so with fewer than two points every non-negative
        // index throws.
        if (index >= Count - 1)
            throw new ArgumentOutOfRangeException(Messages.a(37206));

        return new Box32(this[index],
                      this[index + 1]);
    }

    public override string ToString()
    {
        return string.Format(Messages.a(37339), Count);
    }
}
