using System;
namespace Msf.Geometry;

/// <summary>
/// A line segment in the x-y plane from Start to End.
/// </summary>
public struct Segment
{
    public Point Start;
    public Point End;

    public Segment(in Point start, in Point end) { Start = start; End = end; }
    public Segment(double x1, double y1, double x2, double y2) { Start = new Point(x1, y1); End = new Point(x2, y2); }

    public double X1 => Start.X;
    public double Y1 => Start.Y;
    public double X2 => End.X;
    public double Y2 => End.Y;
    public double Length => Point.Distance(in Start, in End);
}

/// <summary>
/// A ray (or line) in the x-y plane: Location is its origin and Size its direction vector.
/// X/Y/Width/Height and OriginX/OriginY/DirectionX/DirectionY name the same four values.
/// </summary>
public struct Bounds2D
{
    public Point Location;
    public Point Size;

    public Bounds2D(double x, double y, double dx, double dy) { Location = new Point(x, y); Size = new Point(dx, dy); }
    public Bounds2D(in Point location, in Point size) { Location = location; Size = size; }

    public double X => Location.X;
    public double Y => Location.Y;
    public double Width => Size.X;
    public double Height => Size.Y;
    public double OriginX => Location.X;
    public double OriginY => Location.Y;
    public double DirectionX => Size.X;
    public double DirectionY => Size.Y;
}

/// <summary>A circle in the x-y plane.</summary>
public struct Circle
{
    public Point Center;
    public double Radius;

    public Circle(in Point center, double radius) { Center = center; Radius = radius; }
    public Circle(double cx, double cy, double radius) { Center = new Point(cx, cy); Radius = radius; }

    public double CenterX => Center.X;
    public double CenterY => Center.Y;
}

/// <summary>
/// A circular arc swept counterclockwise from StartAngle to EndAngle (Start and End are the same
/// two angles).
/// </summary>
public struct Arc2D
{
    public Point Center;
    public double Radius;
    public Direction2D StartAngle;
    public Direction2D EndAngle;

    public Arc2D(in Point center, double radius, Direction2D startAngle, Direction2D endAngle)
    {
        Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle;
    }

    public Arc2D(double cx, double cy, double radius, Direction2D startAngle, Direction2D endAngle)
        : this(new Point(cx, cy), radius, startAngle, endAngle) { }

    public double CenterX => Center.X;
    public double CenterY => Center.Y;
    public Direction2D Start => StartAngle;
    public Direction2D End => EndAngle;
    public Point StartPoint => new Point(Center.X + Radius * StartAngle.Cos, Center.Y + Radius * StartAngle.Sin);
    public Point EndPoint => new Point(Center.X + Radius * EndAngle.Cos, Center.Y + Radius * EndAngle.Sin);
}

/// <summary>A closed interval [Min, Max]; z_ and aa_ are second names of Min and Max.</summary>
public struct Interval
{
    public double Min;
    public double Max;

    public Interval(double min, double max) { Min = min; Max = max; }

    public double z_ { get => Min; set => Min = value; }
    public double aa_ { get => Max; set => Max = value; }
}

/// <summary>
/// Turn direction of three points or side of a point. The values are -1, 0 and +1 (callers
/// multiply them); Left is counterclockwise, Right clockwise, On collinear. a is the value
/// GeometryHelpers.PolygonOrientation gives an outline with positive shoelace area, which the
/// ear clipping walks forward (that method calls it Clockwise).
/// </summary>
public enum Orientation
{
    Clockwise = -1,
    Collinear = 0,
    CounterClockwise = 1,
    Left = CounterClockwise,
    Right = Clockwise,
    On = Collinear,
    a = Clockwise,
}
