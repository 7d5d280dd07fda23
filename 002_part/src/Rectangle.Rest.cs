namespace Msf.Geometry;

public partial struct Rectangle
{
    /// <summary>The middle of the rectangle.</summary>
    public Point Center => new Point((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2);
}
