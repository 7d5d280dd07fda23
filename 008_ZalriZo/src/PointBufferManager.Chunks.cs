using System;
using System.Collections.Generic;
using Msf.Geometry;
using ChunkBounds = (Msf.Geometry.Point3 Min, Msf.Geometry.Point3 Max);

/// <summary>
/// The chunk-building half of PointBufferManager: a trajectory stretch between two cursors as
/// points relative to its lowest corner, with its bounds.
/// </summary>
internal partial class PointBufferManager
{
    /// <summary>
    /// The samples from start to end; withEnds adds the cursors' own interpolated positions at both
    /// ends.
    /// </summary>
    private ChunkPoint[] BuildChunk(TimelineCursor start, TimelineCursor end, bool withEnds, out ChunkBounds bounds)
    {
        var world = new List<(Point3 Position, long Time)>();
        if (withEnds)
        {
            world.Add((start.Sample, start.Ticks));
        }
        for (var node = start.Last; node != null; node = node.Next)
        {
            if (node.Value.Time > end.Ticks)
            {
                break;
            }
            world.Add((new Point3(node.Value.X, node.Value.Y, node.Value.Z), node.Value.Time));
            if (node == end.First)
            {
                break;
            }
        }
        if (withEnds)
        {
            world.Add((end.Sample, end.Ticks));
        }

        var min = new Point3(double.MaxValue, double.MaxValue, double.MaxValue);
        var max = new Point3(double.MinValue, double.MinValue, double.MinValue);
        foreach (var (p, _) in world)
        {
            min = new Point3(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
            max = new Point3(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
        }
        bounds = (min, max);

        var points = new ChunkPoint[world.Count];
        for (int i = 0; i < points.Length; i++)
        {
            var (p, time) = world[i];
            points[i] = new ChunkPoint
            {
                X = (float)(p.X - min.X),
                Y = (float)(p.Y - min.Y),
                Z = (float)(p.Z - min.Z),
                Time = time - start.Ticks,
            };
        }
        return points;
    }

    /// <summary>
    /// The trajectory samples BuildChunk takes between two cursors: how many (with the cursors'
    /// own positions when withEnds is set), and the index of the first sample in the trajectory.
    /// </summary>
    internal static int FindRange(TimelineCursor start, TimelineCursor end, bool withEnds, out int first)
    {
        first = 0;
        for (var node = AppState2.AppPaths.Trajectory.First; node != null && node != start.Last; node = node.Next)
        {
            first++;
        }

        int count = withEnds ? 2 : 0;
        for (var node = start.Last; node != null && node.Value.Time <= end.Ticks; node = node.Next)
        {
            count++;
            if (node == end.First)
            {
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// Where UploadChunk writes a chunk's points to, block by block, with the chunk's bounds.
    /// </summary>
    private sealed class TrajectoryUpload
    {
        internal ChunkWriter Writer { get; } = new ChunkWriter();

        internal sealed class ChunkWriter
        {
            internal List<(ChunkPoint[] Points, ChunkBounds Bounds)> Blocks { get; } = new List<(ChunkPoint[], ChunkBounds)>();

            internal void Write(ChunkPoint[] points, int offset, int count, in ChunkBounds bounds, object tag)
            {
                var block = new ChunkPoint[count];
                Array.Copy(points, offset, block, 0, count);
                Blocks.Add((block, bounds));
            }
        }
    }
}
