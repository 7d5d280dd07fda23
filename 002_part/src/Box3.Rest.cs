namespace Msf.Geometry;

public partial struct Box3
{
    /// <summary>The middle of the box; bh_ is its second name.</summary>
    public Point3 Center => new Point3((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2);
    public Point3 bh_ => Center;
}
