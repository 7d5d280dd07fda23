using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Msf.Geometry;

/// <summary>
/// A scan's points as the views stream them: chunks of at most PersistentBufferPool.SlotPoints
/// points, stored relative to Origin (the cloud's lowest corner when it was filled), with the world
/// bounds of all of them. The chunk caches read it chunk by chunk.
/// </summary>
internal partial class ScanCloud
{
    private readonly List<ChunkPoint[]> chunkPoints = new List<ChunkPoint[]>();
    private readonly List<ChunkInfo> chunks = new List<ChunkInfo>();
    private Point3 min = new Point3(double.MaxValue, double.MaxValue, double.MaxValue);
    private Point3 max = new Point3(double.MinValue, double.MinValue, double.MinValue);

    internal ScanCloud()
    {
    }

    internal ScanCloud(Point3 origin)
    {
        Origin = new CloudOrigin { Position = origin };
    }

    /// <summary>Bytes per point record.</summary>
    internal int Depth => ChunkPoint.Stride;

    /// <summary>Bytes per point record, under the name the file chunk caches use.</summary>
    internal int DataChunkSize => ChunkPoint.Stride;

    internal CloudOrigin Origin { get; private set; } = new CloudOrigin();

    internal (Point3 Min, Point3 Max) Bounds => (min, max);

    internal IReadOnlyList<ChunkInfo> Chunks => chunks;

    /// <summary>
    /// Every chunk's points (relative to Origin), as ReadChunk copies them, chunk by chunk.
    /// </summary>
    internal IEnumerable<ChunkPoint> Points => chunks.SelectMany(c => chunkPoints[c.Sequential].Take(c.PointCount));

    /// <summary>
    /// The chunks' grid over the cloud's extent (one row of chunks, as they were added).
    /// </summary>
    internal CloudParam Param => new CloudParam { Grid = new CloudGrid { XCount = chunks.Count, YCount = 1 } };

    /// <summary>
    /// Where each layer's records start in a chunk buffer; a scan cloud has one layer.
    /// </summary>
    internal IReadOnlyList<LayerChunk> LayerChunks { get; } = new[] { new LayerChunk() };

    /// <summary>
    /// Adds a chunk; the points are relative to Origin. Bounds grows to hold them.
    /// </summary>
    internal ChunkInfo AddChunk(ChunkPoint[] points)
    {
        var origin = Origin.Position;
        foreach (var p in points)
        {
            min = new Point3(Math.Min(min.X, origin.X + p.X), Math.Min(min.Y, origin.Y + p.Y), Math.Min(min.Z, origin.Z + p.Z));
            max = new Point3(Math.Max(max.X, origin.X + p.X), Math.Max(max.Y, origin.Y + p.Y), Math.Max(max.Z, origin.Z + p.Z));
        }
        var info = new ChunkInfo(chunks.Count, Math.Min(points.Length, PersistentBufferPool.SlotPoints));
        chunkPoints.Add(points);
        chunks.Add(info);
        return info;
    }

    /// <summary>
    /// Copies a chunk's records into the buffer and returns how many it copied.
    /// </summary>
    internal int ReadChunk(ChunkInfo chunk, byte[] buffer)
    {
        var points = chunkPoints[chunk.Sequential];
        int count = Math.Min(chunk.PointCount, buffer.Length / ChunkPoint.Stride);
        var handle = GCHandle.Alloc(points, GCHandleType.Pinned);
        try
        {
            Marshal.Copy(handle.AddrOfPinnedObject(), buffer, 0, count * ChunkPoint.Stride);
        }
        finally
        {
            handle.Free();
        }
        return count;
    }

    internal sealed class CloudOrigin
    {
        internal Point3 Position { get; set; }

        internal int Epsg { get; set; }
    }

    internal struct CloudParam
    {
        internal CloudGrid Grid;
    }

    internal struct CloudGrid
    {
        internal long XCount;
        internal long YCount;
    }

    internal struct LayerChunk
    {
        internal int Offset;
    }
}
