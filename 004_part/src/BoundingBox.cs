using System;

/// <summary>
/// Axis-aligned box of the point-cloud library. A new box is empty (min above max) until a point
/// is included.
/// </summary>
public struct BoundingBox
{
  public double MinX;
  public double MinY;
  public double MinZ;
  public double MaxX;
  public double MaxY;
  public double MaxZ;

  public BoundingBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
  {
    MinX = minX;
    MinY = minY;
    MinZ = minZ;
    MaxX = maxX;
    MaxY = maxY;
    MaxZ = maxZ;
  }

  public static BoundingBox Empty => new BoundingBox(double.MaxValue, double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MinValue);

  public bool IsEmpty => MinX > MaxX || MinY > MaxY || MinZ > MaxZ;

  /// <summary>Area of the box seen from above (X by Y).</summary>
  public double Area => (MaxX - MinX) * (MaxY - MinY);

  public void Include(double x, double y, double z)
  {
    MinX = Math.Min(MinX, x);
    MinY = Math.Min(MinY, y);
    MinZ = Math.Min(MinZ, z);
    MaxX = Math.Max(MaxX, x);
    MaxY = Math.Max(MaxY, y);
    MaxZ = Math.Max(MaxZ, z);
  }

  public bool Contains(double x, double y, double z)
  {
    return x >= MinX && x <= MaxX && y >= MinY && y <= MaxY && z >= MinZ && z <= MaxZ;
  }

  public bool Intersects(in BoundingBox other)
  {
    return MinX <= other.MaxX && other.MinX <= MaxX && MinY <= other.MaxY && other.MinY <= MaxY && MinZ <= other.MaxZ && other.MinZ <= MaxZ;
  }

  /// <summary>The cube with the same minimum corner whose edge is the box's longest side.</summary>
  internal BoundingBox ToCube()
  {
    double size = Math.Max(MaxX - MinX, Math.Max(MaxY - MinY, MaxZ - MinZ));
    if (size <= 0)
      size = 1;
    return new BoundingBox(MinX, MinY, MinZ, MinX + size, MinY + size, MinZ + size);
  }

  /// <summary>Octant of the box: bit 0 is the upper X half, bit 1 the upper Y half, bit 2 the upper Z half.</summary>
  internal BoundingBox Octant(int slot)
  {
    double cx = (MinX + MaxX) / 2, cy = (MinY + MaxY) / 2, cz = (MinZ + MaxZ) / 2;
    return new BoundingBox(
      (slot & 1) == 0 ? MinX : cx, (slot & 2) == 0 ? MinY : cy, (slot & 4) == 0 ? MinZ : cz,
      (slot & 1) == 0 ? cx : MaxX, (slot & 2) == 0 ? cy : MaxY, (slot & 4) == 0 ? cz : MaxZ);
  }

  internal int OctantOf(double x, double y, double z)
  {
    return (x >= (MinX + MaxX) / 2 ? 1 : 0) | (y >= (MinY + MaxY) / 2 ? 2 : 0) | (z >= (MinZ + MaxZ) / 2 ? 4 : 0);
  }

  internal void Write(System.IO.BinaryWriter writer)
  {
    writer.Write(MinX);
    writer.Write(MinY);
    writer.Write(MinZ);
    writer.Write(MaxX);
    writer.Write(MaxY);
    writer.Write(MaxZ);
  }

  internal static BoundingBox Read(System.IO.BinaryReader reader)
  {
    return new BoundingBox(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
  }
}
