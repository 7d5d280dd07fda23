namespace Msf.Geometry;

/// <summary>fiu and fiv are second names of Center and Radius.</summary>
public partial struct Sphere
{
    public Point3 fiu { get => Center; set => Center = value; }
    public double fiv { get => Radius; set => Radius = value; }
}
