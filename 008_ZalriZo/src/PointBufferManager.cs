/*
 * Keeps a list of point chunks and a parallel list of their bounds, both built from the
 * application's trajectory. Once built, entry 0 covers the whole trajectory from its first node to
 * its last, and entry i+1 covers the time range of segment i. Refresh rebuilds everything
 * including entry 0, RebuildAll rebuilds only the segment entries, and UpdateChunk rebuilds a
 * single segment entry. Each path adds a chunk and its bounds together, so the two lists stay the
 * same length and share indexes.
 */
using System;
using System.Collections.Generic;
using ChunkBounds = (Msf.Geometry.Point3 Min, Msf.Geometry.Point3 Max);

internal partial class PointBufferManager
{
    public PointBufferManager()
    {
        this.chunks = new List<ChunkPoint[]>();
        this.chunkBounds = new List<ChunkBounds>();
    }

    internal void Refresh()
    {
        this.chunks.Clear();
        this.chunkBounds.Clear();
        // With an empty trajectory both lists stay empty and RebuildAll is not called.
        if (AppState2.AppPaths.Trajectory.Count == 0)
            return;
        ChunkBounds bounds;
        this.chunks.Add(
            this.BuildChunk(
                TimelineCursor.FromNode(
                    AppState2.AppPaths.Trajectory.First),
                TimelineCursor.FromNode(
                    AppState2.AppPaths.Trajectory.Last),
                true,
                out bounds
            )
        );
        this.chunkBounds.Add(bounds);
        this.RebuildAll();
    }

    internal void RebuildAll()
    {
        if (AppState2.AppPaths.Trajectory.Count == 0)
            return;
        // Entry 0 is set aside before the lists are cleared so that only the segment entries are
        // rebuilt; this reads chunks[0], so Refresh must have filled it first.
        ChunkPoint[] firstChunk = this.chunks[0];
        ChunkBounds bounds = this.chunkBounds[0];
        this.chunks.Clear();
        this.chunkBounds.Clear();
        this.chunks.Add(firstChunk);
        this.chunkBounds.Add(bounds);
        foreach (SegmentRange range in
            AppState2.AppPaths.Segments.Items)
        {
            this.chunks.Add(
                this.BuildChunk(
                    TimelineCursor.FromTime(range.StartTicks),
                    TimelineCursor.FromTime(range.EndTicks), 
                    true, 
                    out bounds
                    )
            );
            this.chunkBounds.Add(bounds);
        }
    }

    internal void UpdateChunk(int index)
    {
        SegmentRange range =
            AppState2.AppPaths.Segments.Items[index];
        ChunkBounds bounds;
        ChunkPoint[] points = this.BuildChunk(
            TimelineCursor.FromTime(range.StartTicks),
            TimelineCursor.FromTime(range.EndTicks),
            true,
            out bounds);
        // Segment index maps to list index+1 because entry 0 holds the whole trajectory; when that
        // slot does not exist yet the chunk is appended, e.g. with 3 entries, UpdateChunk(2) adds
        // the fourth.
        if (index + 1 < this.chunks.Count)
        {
            this.chunks[index + 1] = points;
            this.chunkBounds[index + 1] = bounds;
        }
        else
        {
            this.chunks.Add(points);
            this.chunkBounds.Add(bounds);
        }
    }

    private static void UploadChunk(TrajectoryUpload helper, ChunkPoint[] points, in ChunkBounds bounds)
    {
        int offset = 0;
        while (offset < points.Length)
        {
            // Passes at most 65536 points per Write call, each with the whole chunk's bounds;
            // 150000 points go out as 65536, 65536 and 18928.
            int count = System.Math.Min(65536, points.Length - offset);
            helper.Writer.Write(points, offset, count, in bounds, null);
            offset += 65536;
        }
    }

    private readonly List<ChunkPoint[]> chunks;
    private readonly List<ChunkBounds> chunkBounds;
}
