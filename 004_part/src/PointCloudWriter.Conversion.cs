using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Msf.UI;
using OpenTK;

/// <summary>
/// The conversion passes of the MsfPcd → octree archive writer. Records start with the X, Y and Z
/// coordinates as three doubles; every field of the source is kept in the archive.
/// </summary>
partial class PointCloudWriter
{
  /// <summary>Cells per axis of a node's sampling grid.</summary>
  const int GridDivisions = 32;

  /// <summary>Most points a node keeps for itself before it passes points on to its children.</summary>
  const int NodeLimit = 65536;

  private readonly ConversionOptions options;
  private Vector3d origin;
  private BoundingBox extent;
  private BoundingBox rootBounds;
  private List<PointField> fieldLayout;

  internal PointCloudWriter(ProgressReporter progress, ConversionOptions options = null)
  {
    this.progress = progress ?? new ProgressReporter(null);
    this.options = options ?? new ConversionOptions();
    outputFolder = Path.GetTempPath();
    pendingJobs = new Queue<ConvertJob>();
    blocks = new ConcurrentQueue<EncodedBlock>();
    cancellation = new CancellationTokenSource();
    maxDepth = BlockArchive.DefaultDepth;
    levelCounts = new long[maxDepth + 1];
  }

  /// <summary>First pass: the bounds of the coordinates, which fix the origin and the root cube.</summary>
  private unsafe bool FirstPass(PointCloudReader reader, byte[] data, byte* pointer)
  {
    if (recordSize < 3 * sizeof(double))
      throw new MException(EMessage.InvalidPointFormatId);
    reader.Rewind();
    extent = BoundingBox.Empty;
    long done = 0;
    int count;
    while ((count = reader.ReadRecords(data, BlockCapacity)) > 0)
    {
      for (int i = 0; i < count; i++)
      {
        double* p = (double*) (pointer + (long) i * recordSize);
        extent.Include(p[0], p[1], p[2]);
      }
      done += count;
      if (!progress.Update(done, dataEnd))
        return false;
    }
    origin = new Vector3d(extent.MinX, extent.MinY, extent.MinZ);
    rootBounds = extent.ToCube();
    resolution = (rootBounds.MaxX - rootBounds.MinX) / GridDivisions;
    options.Bounds = extent;
    return true;
  }

  /// <summary>Second pass: the value range of every field, written into the archive's field table.</summary>
  private unsafe bool SecondPass(PointCloudReader reader, byte[] data, byte* pointer)
  {
    fieldLayout = reader.Fields.Select(f => new PointField(f.Name, f.DataType) { Offset = f.Offset }).ToList();
    reader.Rewind();
    long done = 0;
    int count;
    using (BinaryReader values = new BinaryReader(new MemoryStream(data)))
    {
      while ((count = reader.ReadRecords(data, BlockCapacity)) > 0)
      {
        for (int i = 0; i < count; i++)
        {
          foreach (PointField field in fieldLayout)
          {
            values.BaseStream.Position = (long) i * recordSize + field.Offset;
            field.UpdateRange(field.Read(values));
          }
        }
        done += count;
        if (!progress.Update(done, dataEnd))
          return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Sends every record of the job's reader down the job's subtree, folds small children into
  /// their parents and queues the blocks. Only the root pass counts progress, so each point is
  /// counted once.
  /// </summary>
  private bool Distribute(ConvertJob job, PointCloudReader reader, ScaleEstimator estimator)
  {
    using (OctreeBranch root = new OctreeBranch(this, job.Level, job.Index, job.Depth, in job.Bounds))
    {
      reader.Rewind();
      int count;
      while ((count = reader.ReadRecords(buffer, BlockCapacity)) > 0)
      {
        for (int i = 0; i < count; i++)
        {
          int offset = i * recordSize;
          double x = BitConverter.ToDouble(buffer, offset);
          double y = BitConverter.ToDouble(buffer, offset + 8);
          double z = BitConverter.ToDouble(buffer, offset + 16);
          estimator?.Add(x, y);
          root.Add(buffer, offset, x, y, z);
          if (job.Path == null && !StepProgress())
            return false;
        }
      }
      root.CollectChildren();
      root.Emit(job.Index);
    }
    return true;
  }

  /// <summary>Node id of a child: ids number the nodes level by level, 8 children per node.</summary>
  private static int ChildId(int id, int slot)
  {
    return id * 8 + slot + 1;
  }

  private partial class ConvertJob
  {
    private readonly BoundingBox bounds;

    internal ConvertJob(PointCloudWriter owner, int level, int index, string path, in BoundingBox bounds, int depth)
    {
      this.owner = owner;
      this.level = level;
      this.index = index;
      this.path = path;
      this.bounds = bounds;
      this.depth = depth;
    }

    internal ref readonly BoundingBox Bounds => ref bounds;
  }

  private partial class EncodedBlock
  {
    /// <summary>
    /// A node's block: its id (level), slot in the parent, its own records, the point count of its
    /// whole subtree and the tight bounds of that subtree.
    /// </summary>
    internal EncodedBlock(int level, byte[] data, int points, long count, in Vector3d lower, in Vector3d upper, in BoundingBox cube, int index)
    {
      this.level = level;
      this.data = data;
      this.length = points;
      this.count = count;
      this.bounds = count > 0 ? new BoundingBox(lower.X, lower.Y, lower.Z, upper.X, upper.Y, upper.Z) : cube;
      this.index = index;
    }

    internal void WriteTo(PointCloudFileWriter writer)
    {
      writer.WriteBlock(level, data, length, count, in bounds);
    }
  }

  private partial interface IBlock
  {
    void Add(byte[] source, int offset, double x, double y, double z);
  }

  private sealed partial class OctreeBranch
  {
    private Vector3d lower = new Vector3d(double.MaxValue);
    private Vector3d upper = new Vector3d(double.MinValue);

    internal OctreeBranch(PointCloudWriter owner, int level, int index, int depth, in BoundingBox bounds)
    {
      this.owner = owner;
      this.level = level;
      this.index = index;
      this.depth = depth;
      this.bounds = bounds;
      limit = NodeLimit;
      cells = new CellGrid(in bounds, GridDivisions);
      data = new byte[0];
      children = new IBlock[8];
    }

    /// <summary>
    /// The point stays here when its grid cell is free (or at the deepest level), else it goes to
    /// the child octant: spill files below the root, nodes in memory further down.
    /// </summary>
    public void Add(byte[] source, int offset, double x, double y, double z)
    {
      PendingCount++;
      lower = Vector3d.ComponentMin(lower, new Vector3d(x, y, z));
      upper = Vector3d.ComponentMax(upper, new Vector3d(x, y, z));
      if (depth >= owner.maxDepth || pointsBuffered < limit && cells.TryAdd(x, y, z))
      {
        EnsureRoom(pointsBuffered + 1);
        Buffer.BlockCopy(source, offset, data, bytesBuffered, owner.recordSize);
        bytesBuffered += owner.recordSize;
        pointsBuffered++;
        return;
      }
      int slot = bounds.OctantOf(x, y, z);
      if (children[slot] == null)
      {
        BoundingBox octant = bounds.Octant(slot);
        children[slot] = depth == 0
          ? new FileBlock(owner, ChildId(level, slot), slot, Path.Combine(owner.outputFolder, Guid.NewGuid().ToString("N") + ".msfpart"), in octant)
          : new OctreeBranch(owner, ChildId(level, slot), slot, depth + 1, in octant);
      }
      children[slot].Add(source, offset, x, y, z);
    }

    private void EnsureRoom(long points)
    {
      long bytes = Math.Min(points, NodeLimit) * owner.recordSize;
      if (data.Length < bytes)
        Array.Resize(ref data, (int) Math.Max(bytes, Math.Min((long) data.Length * 2, (long) NodeLimit * owner.recordSize)));
    }
  }

  /// <summary>A child that holds no points.</summary>
  private sealed partial class NullBlock
  {
    public void Add(byte[] source, int offset, double x, double y, double z)
    {
    }

    public void Emit(int slot)
    {
    }
  }

  /// <summary>
  /// A child of the root whose points go to a spill file once they pass the node limit; emitting
  /// it queues the file as a job of its own.
  /// </summary>
  private sealed partial class FileBlock
  {
    private readonly BoundingBox bounds;

    internal FileBlock(PointCloudWriter owner, int level, int index, string path, in BoundingBox bounds)
    {
      this.owner = owner;
      this.level = level;
      this.index = index;
      this.path = path;
      this.bounds = bounds;
      recordSize = owner.recordSize;
      data = new byte[0];
    }

    public void Add(byte[] source, int offset, double x, double y, double z)
    {
      if (bytesBuffered == NodeLimit * recordSize)
        Flush();
      if (data.Length < bytesBuffered + recordSize)
        Array.Resize(ref data, Math.Min(Math.Max(data.Length * 2, 1024 * recordSize), NodeLimit * recordSize));
      Buffer.BlockCopy(source, offset, data, bytesBuffered, recordSize);
      bytesBuffered += recordSize;
      PendingCount++;
    }

    public void Emit(int slot)
    {
      Flush();
      stream.Dispose();
      stream = null;
      owner.pendingJobs.Enqueue(new ConvertJob(owner, level, slot, path, in bounds, 1));
    }

    private void Flush()
    {
      if (stream == null)
        stream = new FileStream(path, FileMode.Create, FileAccess.Write);
      stream.Write(data, 0, bytesBuffered);
      bytesBuffered = 0;
    }
  }
}
