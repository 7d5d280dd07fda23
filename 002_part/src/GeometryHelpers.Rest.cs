using System;
namespace Msf.Geometry;

/// <summary>
/// The rest of GeometryHelpers: the circle and arc helpers that other methods call and no file
/// held.
/// </summary>
public static partial class GeometryHelpers
{
    /// <summary>
    /// The point on the circle in the direction of (px, py) from the centre. A point at the centre
    /// gives the centre, as PointAtDistance does for a zero-length segment.
    /// </summary>
    public static Point PointOnCircleTowards(double cx, double cy, double radius, double px, double py)
    {
        return PointAtDistance(cx, cy, px, py, radius);
    }

    /// <summary>
    /// parts points evenly spaced around the circle, counterclockwise from angle 0; the outline
    /// closes back to the first point.
    /// </summary>
    public static PointList CircleToPoints(in Circle circle, int parts)
    {
        PointList points = new PointList(parts);
        for (int i = 0; i < parts; i++)
        {
            points.Add(OffsetPoint(circle.CenterX, circle.CenterY, Direction2D.FromRadians(2 * Math.PI * i / parts), circle.Radius));
        }
        return points;
    }

    /// <summary>
    /// parts + 1 points along the arc, counterclockwise from its start point to its end point.
    /// </summary>
    public static PointList ArcToPoints(in Arc2D arc, int parts)
    {
        double start = arc.StartAngle.Normalized.Radians;
        double sweep = ArcSweep(in arc);
        PointList points = new PointList(parts + 1);
        for (int i = 0; i <= parts; i++)
        {
            points.Add(OffsetPoint(arc.CenterX, arc.CenterY, Direction2D.FromRadians(start + sweep * i / parts), arc.Radius));
        }
        return points;
    }

    /// <summary>
    /// Grows the box over the arc: its two end points and each axis extreme of the circle that
    /// lies within the arc.
    /// </summary>
    public static void FillSegmentFromArc(in Arc2D arc, ref Rectangle box)
    {
        box.IncludePoint(arc.StartPoint);
        box.IncludePoint(arc.EndPoint);
        for (int quarter = 0; quarter < 4; quarter++)
        {
            Direction2D direction = Direction2D.FromRadians(quarter * Math.PI / 2);
            if (Direction2D.IsWithin(arc.StartAngle, arc.EndAngle, direction))
            {
                box.IncludePoint(OffsetPoint(arc.CenterX, arc.CenterY, direction, arc.Radius));
            }
        }
    }

    /// <summary>The counterclockwise angle from the arc's start to its end, in (0, 2π].</summary>
    private static double ArcSweep(in Arc2D arc)
    {
        double sweep = arc.EndAngle.Normalized.Radians - arc.StartAngle.Normalized.Radians;
        if (sweep < 0 || (sweep == 0 && arc.EndAngle.Radians != arc.StartAngle.Radians))
        {
            sweep += 2 * Math.PI;
        }
        return sweep;
    }
}
