using System;
using System.Collections.Generic;
namespace Msf.Geometry;

/// <summary>
/// A rectangle aligned with the x-y Cartesian plane.
/// </summary>
public partial struct Rectangle : IEquatable<Rectangle> {
    /// <summary>
    /// A read-only axis aligned rectangle whose minimum corner and maximum corner are located at (0, 0) and (0, 0)
    /// respectively.
    /// </summary>
    public static readonly Rectangle Zero = new(Point.Zero, Point.Zero);

    /// <summary>
    /// A read-only axis aligned rectangle whose minimum corner and maximum corner are located at (0, 0) and (1, 1)
    /// respectively.
    /// </summary>
    public static readonly Rectangle Unit = new(Point.Zero, Point.One);

    // The number of corners in a Rectangle.
    public const int PointCount = 4;

    // The number of edges in a Rectangle.
    public const int EdgeCount = 4;

    /// <summary>
    /// The minimum corner of this rectangle, on the x-y Cartesian plane.
    /// </summary>
    public Point Min;

    /// <summary>
    /// The maximum corner of this rectangle, on the x-y Cartesian plane.
    /// </summary>
    public Point Max;

    /// <summary>
    /// Initialize the structure with the given minimum and maximum corners.
    /// </summary>
    /// <param name="min">Point containing the minimum corner.</param>
    /// <param name="max">Point containing the maximum corner.</param>
    public Rectangle(in Point min, in Point max) {
        // The corners are stored exactly as given, and Min and Max are not swapped. If min is
        // greater than max on an axis, Width or Height is negative and Area may have either sign.
        this.Min.X = min.X;
        this.Min.Y = min.Y;
        this.Max.X = max.X;
        this.Max.Y = max.Y;
    }

    /// <summary>
    /// Initialize the structure with the given minimum and maximum points.
    /// </summary>
    /// <param name="minX">Minimum X value.</param>
    /// <param name="minY">Minimum Y value.</param>
    /// <param name="maxX">Maximum X value.</param>
    /// <param name="maxY">Maximum Y value.</param>
    public Rectangle(double minX, double minY, double maxX, double maxY) {
        this.Min.X = minX;
        this.Min.Y = minY;
        this.Max.X = maxX;
        this.Max.Y = maxY;
    }

    /// <summary>
    /// Initialize the structure with the given x and y intervals.
    /// </summary>
    /// <param name="xInterval">Interval on the x axis.</param>
    /// <param name="yInterval">Interval on the y axis.</param>
    public Rectangle(Interval xInterval, Interval yInterval) {
        // Interval.Min and Interval.Max become the Min and Max corners directly, so the rectangle
        // is ordered exactly as far as the intervals are.
        this.Min.X = xInterval.Min;
        this.Min.Y = yInterval.Min;
        this.Max.X = xInterval.Max;
        this.Max.Y = yInterval.Max;
    }

    /// <summary>
    /// Initialize the structure with the given center, width and height.
    /// </summary>
    /// <param name="center">Point containing the center.</param>
    /// <param name="width">Width value.</param>
    /// <param name="height">Height value.</param>
    public Rectangle(in Point center, double width, double height) {
        // Half of each size is placed on either side of the center. For center (1, 1), width 4 and
        // height 2, this gives Min (-1, 0) and Max (3, 2). A negative width or height gives an
        // inverted rectangle.
        double halfWidth = width / 2.0;
        double halfHeight = height / 2.0;
        this.Min.X = center.X - halfWidth;
        this.Min.Y = center.Y - halfHeight;
        this.Max.X = center.X + halfWidth;
        this.Max.Y = center.Y + halfHeight;
    }

    /// <summary>
    /// Initialize the structure with the given center and side length.
    /// </summary>
    /// <param name="center">Point containing the center.</param>
    /// <param name="side">Side length.</param>
    public Rectangle(in Point center, double side) {
        // This is the square case of the center constructor. For center (0, 0) and side 2, it
        // gives Min (-1, -1) and Max (1, 1).
        double halfSide = side / 2.0;
        this.Min.X = center.X - halfSide;
        this.Min.Y = center.Y - halfSide;
        this.Max.X = center.X + halfSide;
        this.Max.Y = center.Y + halfSide;
    }

    /// <summary>
    /// Minimum X value of this axis aligned rectangle.
    /// </summary>
    public double MinX => this.Min.X;

    /// <summary>
    /// Minimum Y value of this axis aligned rectangle.
    /// </summary>
    public double MinY => this.Min.Y;

    /// <summary>
    /// Maximum X value of this axis aligned rectangle.
    /// </summary>
    public double MaxX => this.Max.X;

    /// <summary>
    /// Maximum Y value of this axis aligned rectangle.
    /// </summary>
    public double MaxY => this.Max.Y;

    /// <summary>
    /// The four corners of this axis aligned rectangle, ordered counter clock wise from the minimum corner.
    /// </summary>
    public IEnumerable<Point> Points {
        get {
            // Corners are computed lazily on each enumeration. Because this is a struct, the
            // iterator works on a copy taken when Points is read, so later changes to the
            // rectangle do not show up in an enumeration already obtained.
            for (int i = 0; i < Rectangle.PointCount; i++)
                yield return this.Corner(i);
        }
    }

    /// <summary>
    /// All four edges of this axis aligned rectangle.
    /// </summary>
    public IEnumerable<Segment> Edges {
        get {
            // The iterator also works on a copy of the struct, and yields the edges in EdgeOf
            // order, starting with the bottom edge.
            for (int i = 0; i < Rectangle.EdgeCount; i++) yield return this.Edge(i);
        }
    }

    /// <summary>
    /// Width of this axis aligned rectangle.
    /// </summary>
    public double Width => this.Max.X - this.Min.X;

    /// <summary>
    /// Height of this axis aligned rectangle.
    /// </summary>
    public double Height => this.Max.Y - this.Min.Y;

    /// <summary>
    /// X interval of this axis aligned rectangle.
    /// </summary>
    public Interval XInterval => new(this.Min.X, this.Max.X);

    /// <summary>
    /// Y interval of this axis aligned rectangle.
    /// </summary>
    public Interval YInterval => new(this.Min.Y, this.Max.Y);

    /// <summary>
    /// Area of this axis aligned rectangle.
    /// </summary>
    public double Area => this.Width * this.Height;

    /// <summary>
    /// Perimeter of this axis aligned rectangle.
    /// </summary>
    public double Perimeter => 2.0 * (this.Width + this.Height);

    /// <summary>
    /// A normalized copy of this axis aligned rectangle.
    /// </summary>
    public Rectangle Normalized => GeometryHelpers.SegmentCopy(in this);

    /// <summary>
    /// Minimum and maximum corners of this Axis Aligned Rectangle, first index is minimum, second index is maximum.
    /// </summary>
    /// <param name="index">index from 0 to 1</param>
    /// <returns>Corner at index from minimum to maximum</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown for invalid index range</exception>
    public Point this[int index] { get {
            // Only the two stored corners are reachable here, with 0 for Min and 1 for Max. Use
            // Corner for the other two corners.
            return index switch {
                0 => this.Min,
                1 => this.Max,
                _ => throw new ArgumentOutOfRangeException(nameof(index)),
            };
        }
        // The setter replaces a whole stored corner, with no reordering. Setting Min above Max
        // makes the rectangle inverted.
        set {
            switch (index) {
                case 0: this.Min = value; break;
                case 1: this.Max = value; break;
                default: throw new ArgumentOutOfRangeException(nameof(index));
            };
        }
    }

    /// <summary>
    /// A corner of this axis aligned rectangle at the given index, ordered counter clock wise.
    /// Starts at the min corner and proceeds counter clock wise.
    /// </summary>
    /// <param name="index">Value between 0 to 3 inclusive</param>
    /// <returns>Corner specified by the index</returns>
    public Point Corner(int index) {
        // The index runs from 0 to 3, and any other value throws ArgumentOutOfRangeException from
        // CornerOf.
        return CornerOf(in this, index);
    }

    /// <summary>
    /// An edge of this Axis Aligned Rectangle at the given index, ordered counter-clockwise.
    /// </summary>
    /// <param name="index">Value between 0 to 3 inclusive</param>
    /// <returns>Edge represented as a Segment</returns>
    public Segment Edge(int index) {
        // The index runs from 0 to 3, and any other value throws ArgumentOutOfRangeException from
        // EdgeOf.
        return EdgeOf(in this, index);
    }

    /// <summary>
    /// Returns true when the given point is inside this axis aligned rectangle.
    /// </summary>
    /// <param name="x">Value on the x axis</param>
    /// <param name="y">Value on the y axis</param>
    /// <returns>True when the given point is within the bounds of this Axis Aligned Rectangle</returns>
    public bool Contains(double x, double y) {
        return GeometryHelpers.IsWithinSegmentSpan(x, y, in this);
    }

    /// <summary>
    /// Returns true when the given point is inside this axis aligned rectangle.
    /// </summary>
    /// <param name="point">Point possibly inside this Axis Aligned Rectangle</param>
    /// <returns>True when the given point is within the bounds of this Axis Aligned Rectangle</returns>
    public bool ContainsPoint(in Point point) {
        return GeometryHelpers.IsWithinSegmentSpanOf(in point, in this);
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle so that it contains given point.
    /// When the given point isn't inside this Axis Aligned Rectangle, this method extends the bounding box
    /// until the given point is contained.
    /// </summary>
    /// <param name="x">Value on the x axis</param>
    /// <param name="y">Value on the y axis</param>
    public void IncludeCoordinates(double x, double y) {
        // Each axis is checked against both bounds independently. If the rectangle is inverted
        // (Min greater than Max), one value can move both Min and Max on that axis. On a Zero
        // rectangle, including (3, -2) gives Min (0, -2) and Max (3, 0).
        double currentMinX = this.Min.X;
        double currentMaxX = this.Max.X;
        // Strict comparisons leave the bounds untouched when the value lies on an edge or inside.
        // A NaN coordinate fails every comparison and is never taken in.
        if (x < currentMinX) {
            this.Min.X = x;
        }
        if (x > currentMaxX) {
            this.Max.X = x;
        }
        double currentMinY = this.Min.Y;
        double currentMaxY = this.Max.Y;
        if (y < currentMinY) {
            this.Min.Y = y;
        }
        if (y > currentMaxY) {
            this.Max.Y = y;
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle so that it contains given point.
    /// When the given point isn't inside this Axis Aligned Rectangle, this method extends the bounding box
    /// until the given point is contained.
    /// </summary>
    /// <param name="point">Point possibly inside this Axis Aligned Rectangle</param>

    public void IncludePoint(in Point point) {
        // This repeats the logic of IncludeCoordinates for a Point. Any change to how bounds grow
        // must be made in every Include method.
        double currentMinX = this.Min.X;
        double currentMaxX = this.Max.X;
        if (point.X < currentMinX) {
            this.Min.X = point.X;
        }
        if (point.X > currentMaxX) {
            this.Max.X = point.X;
        }
        double currentMinY = this.Min.Y;
        double currentMaxY = this.Max.Y;
        if (point.Y < currentMinY) {
            this.Min.Y = point.Y;
        }
        if (point.Y > currentMaxY) {
            this.Max.Y = point.Y;
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle so that it contains the x and y of the given point.
    /// </summary>
    /// <param name="vector">Point3 whose x and y values are to be contained</param>
    public void IncludeVector(in Point3 vector) {
        // Only X and Y of the Point3 are used. Its third coordinate is ignored, so points at
        // different heights with the same X and Y grow the rectangle the same way.
        double currentMinX = this.Min.X;
        double currentMaxX = this.Max.X;
        if (vector.X < currentMinX) {
            this.Min.X = vector.X;
        }
        if (vector.X > currentMaxX) {
            this.Max.X = vector.X;
        }
        double currentMinY = this.Min.Y;
        double currentMaxY = this.Max.Y;
        if (vector.Y < currentMinY) {
            this.Min.Y = vector.Y;
        }
        if (vector.Y > currentMaxY) {
            this.Max.Y = vector.Y;
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle so that it contains given points.
    /// When given points aren't inside this Axis Aligned Rectangle, this method extends the bounding box
    /// until given points are contained.
    /// </summary>
    /// <param name="points">given points to extend this rectangle against</param>

    public void IncludePoints(IEnumerable<Point> points) {
        // This grows the rectangle one point at a time, starting from the current bounds, not from
        // the first point. A rectangle started as Zero therefore always keeps the origin inside.
        // An empty sequence leaves it unchanged.
        foreach (Point point in points) {
            this.IncludePoint(in point);
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle so that it contains the x and y of the given points.
    /// </summary>
    /// <param name="vectors">given points to extend this rectangle against</param>
    public void IncludeVectors(IEnumerable<Point3> vectors) {
        // Like IncludePoints, this grows from the current bounds, and an empty sequence changes
        // nothing.
        foreach (Point3 vector in vectors) {
            this.IncludeVector(in vector);
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle on the x axis so that it contains the given value.
    /// </summary>
    /// <param name="x">Value on the x axis</param>
    public void IncludeX(double x) {
        // This is the single-axis form of the bounds growth. The Y bounds are never touched here.
        if (x < this.Min.X) {
            this.Min.X = x;
        }
        if (x > this.Max.X) {
            this.Max.X = x;
        }
    }

    /// <summary>
    /// Extends this Axis Aligned Rectangle on the y axis so that it contains the given value.
    /// </summary>
    /// <param name="y">Value on the y axis</param>
    public void IncludeY(double y) {
        // This is the single-axis form of the bounds growth. The X bounds are never touched here.
        if (y < this.Min.Y) {
            this.Min.Y = y;
        }
        if (y > this.Max.Y) {
            this.Max.Y = y;
        }
    }

    /// <summary>
    /// Returns true when equal to the given axis aligned rectangle.
    /// </summary>
    /// <param name="other">Another axis aligned rectangle to be compared against this object</param>
    public bool Equals(Rectangle other) {
        // Equality compares the stored corners exactly as stored. Two rectangles covering the same
        // area but with Min and Max swapped are not equal.
        return this.Min.Equals(other.Min) && this.Max.Equals(other.Max);
    }

    public override int GetHashCode() {
        // The hash uses the same two corners as Equals, so equal rectangles always hash alike.
        return this.Min.GetHashCode() ^ this.Max.GetHashCode();
    }

    public override string ToString() {
        return $"Min:{this.Min}, Max:{this.Max}";
    }

    /// <summary>
    /// Returns the Point containing the corner at the given index.
    /// </summary>
    /// <param name="rect">Axis Aligned Rectangle to obtain a corner</param>
    /// <param name="index">index refers to the index of the corner counter clock wise.
    /// Starts at the minimum x/y corner. 0 is minimum.X and minimum.Y, 1 is maximum.X
    /// and minimum.Y, etc.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if the index isn't valid</exception>
    /// <returns>Point containing a corner of this axis aligned rectangle</returns>
    internal static Point CornerOf(in Rectangle rect, int index) {
        // Corners run counter-clockwise from Min when Min is below and left of Max: 0 is (MinX,
        // MinY), 1 is (MaxX, MinY), 2 is Max and 3 is (MinX, MaxY). For Min (0, 0) and Max (2, 1)
        // that gives (0, 0), (2, 0), (2, 1), (0, 1). Any index outside 0 to 3 throws.
        return index switch {
            0 => rect.Min,
            1 => new Point(rect.Max.X, rect.Min.Y),
            2 => rect.Max,
            3 => new Point(rect.Min.X, rect.Max.Y),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    /// <summary>
    /// Returns a Segment structure containing one of the rectangles edges.
    /// </summary>
    /// <param name="rect">Rectangle to use</param>
    /// <param name="index">index refers to the index of the edge counter clock wise.
    /// Starts at the bottom.</param>
    /// <returns>Segment containing a rectangle edge</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when the index isn't valid</exception>
    internal static Segment EdgeOf(in Rectangle rect, int index) {
        // Each edge runs from corner i to corner i + 1, and edge 3 wraps back to corner 0, so the
        // four segments join end to end in the same counter-clockwise order. Edge 0 is the bottom
        // edge, from (MinX, MinY) to (MaxX, MinY).
        return index switch {
            0 => new Segment(CornerOf(in rect, 0), CornerOf(in rect, 1)),
            1 => new Segment(CornerOf(in rect, 1), CornerOf(in rect, 2)),
            2 => new Segment(CornerOf(in rect, 2), CornerOf(in rect, 3)),
            3 => new Segment(CornerOf(in rect, 3), CornerOf(in rect, 0)),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }
}
