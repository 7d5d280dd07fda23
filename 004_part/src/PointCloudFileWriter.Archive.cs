using System;
using System.Collections.Generic;
using System.IO;
using OpenTK;

/// <summary>
/// Writes the octree archive: a 16-byte header (magic, major version, flags, reserved), the blocks
/// as they come, then the table (counts, bounds, fields, level counts, nodes, dates, metadata) and
/// finally the table's position as the last 8 bytes.
/// A block holds, for each of its points, HeaderPadding bytes of X, Y, Z floats relative to the
/// block's bounds minimum, followed by one column per field (Block.GetByteOffset).
/// </summary>
sealed partial class PointCloudFileWriter
{
  private readonly Dictionary<int, BoundingBox> nodeBounds = new Dictionary<int, BoundingBox>();

  internal PointCloudFileWriter(string path, int recordSize, long capacity)
  {
    this.recordSize = recordSize;
    this.capacity = capacity;
    writer = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.ReadWrite));
    blocks = new SortedDictionary<int, Block>();
  }

  /// <summary>Writes the header; a positive capacity reserves that many bytes up front.</summary>
  internal void Begin(PointCloudReader reader, bool compressed)
  {
    fields = reader.Fields;
    writer.Write(BlockArchive.GetMagic());
    writer.Write(BlockArchive.MajorVersion);
    writer.Write(compressed ? 1 : BlockArchive.NoFlags);
    writer.Write(0);
    if (capacity > writer.BaseStream.Length)
      writer.BaseStream.SetLength(capacity);
    headerWritten = true;
  }

  internal void WriteBlock(int id, byte[] data, int points, long count, in BoundingBox bounds)
  {
    long position = writer.BaseStream.Position;
    for (int i = 0; i < points; i++)
    {
      int record = i * recordSize;
      writer.Write((float) (BitConverter.ToDouble(data, record) - bounds.MinX));
      writer.Write((float) (BitConverter.ToDouble(data, record + 8) - bounds.MinY));
      writer.Write((float) (BitConverter.ToDouble(data, record + 16) - bounds.MinZ));
    }
    foreach (PointField field in fields)
    {
      for (int i = 0; i < points; i++)
        writer.Write(data, i * recordSize + field.Offset, field.Size);
    }
    blocks[id] = new Block(id, points, count, position);
    nodeBounds[id] = bounds;
    written += points;
  }

  internal void Finish(long points, double resolution, Vector3d origin, in BoundingBox extent, double spacing, List<PointField> fieldLayout, long[] levelCounts)
  {
    long table = writer.BaseStream.Position;
    writer.Write(points);
    writer.Write(resolution);
    writer.Write(origin.X);
    writer.Write(origin.Y);
    writer.Write(origin.Z);
    extent.Write(writer);
    writer.Write(spacing);
    fields = fieldLayout;
    WriteFieldTable();
    foreach (Block block in blocks.Values)
      levelCounts[BlockArchive.DepthOf(block.Column)] += block.Row;
    writer.Write(levelCounts.Length);
    foreach (long count in levelCounts)
      writer.Write(count);
    writer.Write(blocks.Count);
    foreach (Block block in blocks.Values)
    {
      writer.Write(block.Column);
      writer.Write(block.Row);
      writer.Write(block.Offset);
      writer.Write(block.ByteLength);
      nodeBounds[block.Column].Write(writer);
    }
    long now = DateTime.Now.Ticks;
    writer.Write(now);
    writer.Write(now);
    writer.Write(0);
    writer.Write(table);
    writer.BaseStream.SetLength(writer.BaseStream.Position);
  }
}
