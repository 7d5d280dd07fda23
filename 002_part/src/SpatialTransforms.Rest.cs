using System;
namespace Msf.Geometry;

/// <summary>
/// The rest of SpatialTransforms: the point rotations by a plane that the other parts call and
/// no file held.
/// </summary>
public static partial class SpatialTransforms {
    /// <summary>
    /// Turns the point with the rotation that carries the plane's normal onto the +z axis (about
    /// the axis normal × z through the origin), so the plane is laid level, as PlaneInclination
    /// measures its tilt. A normal along −z is turned half a turn about the x axis.
    /// </summary>
    public static Point3 RotatePoint(in Point3 point, in Plane plane) {
        var n = plane.Normal;
        double length = Math.Sqrt(Point3.Dot(in n, in n));
        double horizontal = Math.Sqrt(n.X * n.X + n.Y * n.Y);
        if (horizontal == 0) {
            return n.Z >= 0 ? point : new Point3(point.X, -point.Y, -point.Z);
        }
        return RotateAbout(in point, n.Y / horizontal, -n.X / horizontal, 0, n.Z / length, horizontal / length);
    }

    /// <summary>
    /// Turns the point by angle (radians, counterclockwise seen against the normal) about the
    /// plane's normal line through the plane's point nearest the origin.
    /// </summary>
    public static Point3 RotatePointAxis(in Point3 point, in Plane plane, double angle) {
        var n = plane.Normal;
        double lengthSquared = Point3.Dot(in n, in n);
        double length = Math.Sqrt(lengthSquared);
        var foot = new Point3(n.X * plane.Distance / lengthSquared, n.Y * plane.Distance / lengthSquared, n.Z * plane.Distance / lengthSquared);
        var relative = new Point3(point.X - foot.X, point.Y - foot.Y, point.Z - foot.Z);
        var turned = RotateAbout(in relative, n.X / length, n.Y / length, n.Z / length, Math.Cos(angle), Math.Sin(angle));
        return new Point3(turned.X + foot.X, turned.Y + foot.Y, turned.Z + foot.Z);
    }

    /// <summary>Rodrigues' rotation about the unit axis k through the origin.</summary>
    private static Point3 RotateAbout(in Point3 p, double kx, double ky, double kz, double cos, double sin) {
        double along = (kx * p.X + ky * p.Y + kz * p.Z) * (1 - cos);
        return new Point3(p.X * cos + (ky * p.Z - kz * p.Y) * sin + kx * along,
                          p.Y * cos + (kz * p.X - kx * p.Z) * sin + ky * along,
                          p.Z * cos + (kx * p.Y - ky * p.X) * sin + kz * along);
    }
}
