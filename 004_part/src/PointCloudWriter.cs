/*
 * Converts a point cloud file into a block-structured output file on two threads. Analyze reads
 * the source twice to learn its size and record layout; ConvertFile then starts WriteBlocks on a
 * background task and, on the calling thread, distributes the root job and then every queued chunk
 * job. Encoded blocks pass between the threads through the concurrent blocks queue, ended by an
 * end-marker block, and the shared cancellation source stops the writer when distribution fails.
 * The block classes implement IBlock, whose Collect may move buffered records upward while a
 * combined count stays below 65536.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Msf.UI;

partial class PointCloudWriter
{
  const int BlockCapacity = 16384;
  readonly string outputFolder;
  private readonly ProgressReporter progress;
  private readonly Queue<ConvertJob> pendingJobs;
  private readonly ConcurrentQueue<EncodedBlock> blocks;
  private readonly CancellationTokenSource cancellation;
  long dataEnd;
  int recordSize;
  long[] levelCounts;
  Transform transform;
  double resolution;
  double spacing;
  long processed;
  byte[] buffer;
  const double SpacingFactor = 2;
  const long MaxGap = 8192;
  int maxDepth;

  /// <summary>
  /// Returns false if analysis or any distribution step fails, after cancelling the writer task;
  /// exceptions also cancel before rethrowing, and the finally block waits for the task so the
  /// output file is closed before returning.
  /// </summary>
  internal bool ConvertFile(string source, string target, long capacity)
  {
    if (!Analyze(source))
      return false;
    Task task = null;
    try
    {
      progress.BeginWrite(dataEnd);
      // Scratch space for 16384 records; a 20-byte record size gives 327,680 bytes.
      buffer = new byte[recordSize * 16384];
      using (PointCloudReader reader = new PointCloudReader())
      {
        reader.Open(source);
        // The writer task starts before distribution so enqueued blocks are drained while the root
        // is still being read.
        task = Task.Run(() => WriteBlocks(target, capacity, reader));
        if (!ProcessRoot(new ConvertJob(this, 0, -1, null, in rootBounds, 0), reader))
        {
          cancellation.Cancel();
          return false;
        }
      }
      // Chunk jobs run after the source reader is closed, each opening its own chunk file.
      while (pendingJobs.Count > 0)
      {
        if (!ProcessChunk(pendingJobs.Dequeue()))
        {
          cancellation.Cancel();
          return false;
        }
      }
      // The end block is queued only on success; it makes WriteBlocks leave its loop and write the
      // footer.
      blocks.Enqueue(EncodedBlock.CreateEnd());
      progress.Finish();
    }
    catch
    {
      cancellation.Cancel();
      throw;
    }
    finally
    {
      // If the writer task faulted, Wait rethrows its exception wrapped in an AggregateException.
      task?.Wait();
    }
    return true;
  }

  /// <summary>
  /// Pre-increments, so the first call reports 1 processed record, and passes on Update's result.
  /// </summary>
  private bool StepProgress()
  {
    return progress.Update(++processed, dataEnd);
  }

  /// <summary>
  /// Adds a whole batch at once and ignores Update's result.
  /// </summary>
  private void StepProgress(int count)
  {
    processed += count;
    progress.Update(processed, dataEnd);
  }

  /// <summary>
  /// Polls the queue without waiting until the end block arrives; on cancellation it returns early,
  /// so Finish is skipped but the using block still disposes the file writer.
  /// </summary>
  private void WriteBlocks(string target, long capacity, PointCloudReader reader)
  {
    using (PointCloudFileWriter writer = new PointCloudFileWriter(target, recordSize, capacity))
    {
      writer.Begin(reader, false);
      for (; ;)
      {
        if (cancellation.IsCancellationRequested)
          return;
        if (!blocks.TryDequeue(out EncodedBlock block))
          continue;
        if (block.IsEnd)
          break;
        block.WriteTo(writer);
      }
      writer.Finish(processed, resolution, origin, in extent, spacing, fieldLayout, levelCounts);
    }
  }

  /// <summary>
  /// Throws if the source cannot be opened or DataEnd is below 3, then runs both passes over one
  /// pinned 16384-record scratch array; a failing pass returns false before its progress is
  /// finished.
  /// </summary>
  private unsafe bool Analyze(string source)
  {
    using (PointCloudReader reader = new PointCloudReader())
    {
      if (!reader.Open(source))
      {
        throw new MException(EMessage.InvalidFile);
      }
      if (reader.DataEnd < 3)
      {
        throw new MException(EMessage.FileHeaderTooSmall);
      }
      dataEnd = reader.DataEnd;
      recordSize = reader.RecordSize;
      byte[] data = new byte[recordSize * 16384];
      fixed (byte* pointer = data)
      {
        progress.BeginPass(0, reader.DataEnd);
        if (!FirstPass(reader, data, pointer))
        {
          return false;
        }

        progress.Finish();
        progress.BeginPass(1, reader.DataEnd);
        if (!SecondPass(reader, data, pointer))
        {
          return false;
        }

        progress.Finish();
      }
    }
    return true;
  }

  /// <summary>
  /// Only the root job gets an estimator; its samples set the spacing, and a failed estimate throws
  /// instead of returning false.
  /// </summary>
  private bool ProcessRoot(ConvertJob job, PointCloudReader reader)
  {
    ScaleEstimator estimator = new ScaleEstimator(options, dataEnd, SpacingFactor);
    if (!Distribute(job, reader, estimator))
    {
      return false;
    }

    if (!estimator.Estimate())
    {
      throw new MException(EMessage.Unknown);
    }

    spacing = estimator.Spacing;
    return true;
  }

  private bool ProcessChunk(ConvertJob job)
  {
    using (PointCloudReader reader = new PointCloudReader())
    {
      reader.OpenChunk(job.Path, recordSize);

      if (!Distribute(job, reader, null))
      {
        return false;
      }
    }

    // The chunk file is deleted only after it is fully distributed; on failure it stays on disk.
    File.Delete(job.Path);
    return true;
  }

  private partial class ConvertJob
  {
    private readonly PointCloudWriter owner;
    private readonly int level;
    private readonly int index;
    private readonly string path;
    private readonly int depth;

    internal PointCloudWriter Owner => owner;
    internal int Level => level;
    internal int Index => index;
    internal string Path => path;
    internal int Depth => depth;
  }

  private partial class EncodedBlock
  {
    /// <summary>
    /// Level value reserved for the end marker built by CreateEnd.
    /// </summary>
    private const int EndMarker = int.MaxValue;
    private readonly int level;
    private readonly byte[] data;
    private readonly int length;
    private readonly long count;
    private readonly BoundingBox bounds;
    private readonly int index;

    private EncodedBlock(int level)
    {
      this.level = level;
    }

    internal bool IsEnd => level == EndMarker;

    internal static EncodedBlock CreateEnd()
    {
      return new EncodedBlock(EndMarker);
    }
  }

  private sealed partial class OctreeBranch : IBlock, IDisposable
  {
    private readonly PointCloudWriter owner;
    private readonly int level;
    private readonly int index;
    private readonly int depth;
    private readonly int limit;
    private readonly CellGrid cells;
    private readonly BoundingBox bounds;
    private byte[] data;
    private readonly IBlock[] children;
    private int pointsBuffered;
    private int bytesBuffered;
    private long pendingCount;

    public long PendingCount
    {
      get => pendingCount;
      private set => pendingCount = value;
    }

    public void Dispose()
    {
      for (int i = 0; i < 8; i++)
      {
        children[i]?.Dispose();
      }
    }

    /// <summary>
    /// Queues this branch's buffer first, then recurses into each child that still holds points,
    /// passing the child's slot number.
    /// </summary>
    public void Emit(int slot)
    {
      owner.blocks.Enqueue(new EncodedBlock(level, data, pointsBuffered, PendingCount, in lower, in upper, in bounds, index));
      for (int i = 0; i < 8; i++)
      {
        if (children[i] != null && children[i].PendingCount > 0)
        {
          children[i].Emit(i);
        }
      }
    }

    /// <summary>
    /// Pulls every child into this branch's own buffer, then hands the branch's records to the
    /// caller only if it has at most MaxGap (8192) of them and count plus them stays below 65536;
    /// count 60000 with 6000 pending gives 66000, so they stay here. The return value counts only
    /// records taken from children.
    /// </summary>
    public int Collect(byte[] target, ref int offset, ref int count)
    {
      EnsureRoom(PendingCount);
      int collected = 0;
      // Ascending PendingCount takes the smaller children first, before the 65536 limit stops
      // larger ones.
      foreach (IBlock child in children.Where(c => c != null).OrderBy(c => c.PendingCount))
      {
        collected += child.Collect(data, ref bytesBuffered, ref pointsBuffered);
      }
      if (PendingCount <= MaxGap && count + PendingCount < 65536)
      {
        // After collecting, the buffered record count must match PendingCount or the data is
        // rejected.
        if (PendingCount != pointsBuffered)
        {
          throw new MException(EMessage.InconsistentData);
        }
        Buffer.BlockCopy(data, 0, target, offset, bytesBuffered);
        offset += bytesBuffered;
        bytesBuffered = 0;
        count += (int)PendingCount;
        pointsBuffered = 0;
        PendingCount = 0;
      }
      return collected;
    }

    /// <summary>
    /// Same child pass as Collect, but keeps this branch's records instead of handing them up.
    /// </summary>
    internal int CollectChildren()
    {
      EnsureRoom(PendingCount);
      int collected = 0;
      foreach (IBlock child in children.Where(c => c != null).OrderBy(c => c.PendingCount))
      {
        collected += child.Collect(data, ref bytesBuffered, ref pointsBuffered);
      }
      return collected;
    }
  }

  private sealed partial class NullBlock : IBlock, IDisposable
  {
    private readonly PointCloudWriter owner;
    private readonly int level;
    private readonly int index;
    private readonly int depth;
    private readonly byte[] data;
    private int pointsBuffered;
    private int bytesBuffered;
    private long pendingCount;

    public long PendingCount
    {
      get => pendingCount;
      private set => pendingCount = value;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Contributes nothing and leaves offset and count unchanged.
    /// </summary>
    public int Collect(byte[] target, ref int offset, ref int count)
    {
      return 0;
    }
  }

  private sealed partial class FileBlock : IBlock, IDisposable
  {
    private readonly PointCloudWriter owner;
    private readonly int level;
    private readonly int index;
    private readonly string path;
    private readonly int recordSize;
    private byte[] data;
    private FileStream stream;
    private int bytesBuffered;
    private long pendingCount;

    public long PendingCount
    {
      get => pendingCount;
      private set => pendingCount = value;
    }

    public void Dispose()
    {
      stream?.Dispose();
    }

    /// <summary>
    /// All or nothing: with count 65000 and 536 pending the total reaches 65536, so nothing moves;
    /// otherwise the whole buffer is appended and the block is emptied.
    /// </summary>
    public int Collect(byte[] target, ref int offset, ref int count)
    {
      if (count + PendingCount >= 65536)
      {
        return 0;
      }
      Buffer.BlockCopy(data, 0, target, offset, bytesBuffered);
      offset += bytesBuffered;
      int collected = (int)PendingCount;
      count += collected;
      PendingCount = 0;
      bytesBuffered = 0;
      return collected;
    }
  }

  /// <summary>
  /// Twelve coefficients named by row and column, three rows of four.
  /// </summary>
  private readonly struct Transform
  {
    private readonly double m11;
    private readonly double m12;
    private readonly double m13;
    private readonly double m14;
    private readonly double m21;
    private readonly double m22;
    private readonly double m23;
    private readonly double m24;
    private readonly double m31;
    private readonly double m32;
    private readonly double m33;
    private readonly double m34;
  }

  private partial interface IBlock : IDisposable
  {
    long PendingCount { get; }
    void Emit(int slot);
    /// <summary>
    /// The callee appends into target, advancing offset in bytes and count in records.
    /// </summary>
    int Collect(byte[] target, ref int offset, ref int count);
  }
}
