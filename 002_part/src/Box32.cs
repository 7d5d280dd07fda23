using System;
namespace Msf.Geometry;

/// <summary>
/// A line segment in space from Start to End (fim and b are second names of Start and End).
/// </summary>
public struct Box32
{
    public Point3 Start;
    public Point3 End;

    public Box32(in Point3 start, in Point3 end) { Start = start; End = end; }
    public Box32(double x1, double y1, double z1, double x2, double y2, double z2)
    {
        Start = new Point3(x1, y1, z1);
        End = new Point3(x2, y2, z2);
    }

    public Point3 fim { get => Start; set => Start = value; }
    public Point3 b { get => End; set => End = value; }

    /// <summary>Index 0 is Start, 1 is End.</summary>
    public Point3 this[int index]
    {
        get
        {
            switch (index)
            {
                case 0: return Start;
                case 1: return End;
                default: throw new ArgumentOutOfRangeException(nameof(index));
            }
        }
    }

    /// <summary>End minus Start, not normalized.</summary>
    public Point3 Direction => new Point3(End.X - Start.X, End.Y - Start.Y, End.Z - Start.Z);

    /// <summary>The reference point that MoveBoxOrigin moves: the midpoint, as Box3 and Quad3 use their centre.</summary>
    public Point3 g => new Point3((Start.X + End.X) / 2, (Start.Y + End.Y) / 2, (Start.Z + End.Z) / 2);

    public double X1 => Start.X;
    public double Y1 => Start.Y;
    public double X2 => End.X;
    public double Y2 => End.Y;
}

/// <summary>
/// A triangle in space (fiw, b and c are second names of A, B and C).
/// </summary>
public struct Triangle2
{
    public Point3 A;
    public Point3 B;
    public Point3 C;

    public Triangle2(Point3 a, Point3 b, Point3 c) { A = a; B = b; C = c; }

    public Point3 fiw { get => A; set => A = value; }
    public Point3 b { get => B; set => B = value; }
    public Point3 c { get => C; set => C = value; }

    /// <summary>The reference point MoveTriangleOrigin moves: the centroid.</summary>
    public Point3 e => new Point3((A.X + B.X + C.X) / 3, (A.Y + B.Y + C.Y) / 3, (A.Z + B.Z + C.Z) / 3);
}

/// <summary>
/// A quadrilateral in space (fiq, fir, c and d are second names of A, B, C and D).
/// </summary>
public struct Quad3
{
    public Point3 A;
    public Point3 B;
    public Point3 C;
    public Point3 D;

    public Quad3(Point3 a, Point3 b, Point3 c, Point3 d) { A = a; B = b; C = c; D = d; }

    public Point3 fiq { get => A; set => A = value; }
    public Point3 fir { get => B; set => B = value; }
    public Point3 c { get => C; set => C = value; }
    public Point3 d { get => D; set => D = value; }
}

/// <summary>
/// A plane: the points p with Normal · p = Distance.
/// </summary>
public struct Plane
{
    public Point3 Normal;
    public double Distance;

    /// <summary>The plane through three points; the normal is the unit (b − a) × (c − a).</summary>
    public Plane(in Point3 a, in Point3 b, in Point3 c)
    {
        double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
        double vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
        double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
        double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
        Normal = new Point3(nx / length, ny / length, nz / length);
        Distance = Point3.Dot(in Normal, in a);
    }

    /// <summary>The plane through a point with the given normal.</summary>
    public Plane(in Point3 point, in Point3 normal)
    {
        Normal = normal;
        Distance = Point3.Dot(in normal, in point);
    }
}

/// <summary>
/// A ray in space from Origin along Direction (fis and b are second names of Origin and Direction).
/// </summary>
public struct Pose
{
    public Point3 Origin;
    public Point3 Direction;

    public Pose(in Point3 origin, Point3 direction) { Origin = origin; Direction = direction; }

    public Point3 fis { get => Origin; set => Origin = value; }
    public Point3 b { get => Direction; set => Direction = value; }

    public Point3 PointAt(double t) => new Point3(Origin.X + Direction.X * t, Origin.Y + Direction.Y * t, Origin.Z + Direction.Z * t);
}
