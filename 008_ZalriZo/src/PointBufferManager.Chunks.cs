using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Msf.Geometry;
using MsfView;
using OpenTK.Graphics.OpenGL4;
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
            world.Add((node.Value.Kind, node.Value.Time));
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
    /// Draws the trajectory (chunk 0) in the route colour and the segment chunks over it, the
    /// selected segment in its own colour, as lines through the samples.
    /// </summary>
    internal void Draw(GLViewContext context, Camera camera, DisplaySettings settings)
    {
        if (this.chunks.Count == 0 || settings == null)
            return;
        context.Reset(camera);
        var helper = new TrajectoryUpload(camera);
        for (int i = 0; i < this.chunks.Count; i++)
        {
            bool selected = i > 0 && AppState2.Tracker != null && AppState2.Tracker.SelectedIndex == i - 1;
            context.SetColor(selected ? settings.SelectedRouteColor : settings.RouteColor);
            UploadChunk(helper, this.chunks[i], this.chunkBounds[i]);
        }
    }

    /// <summary>
    /// Where UploadChunk writes a chunk's points to, block by block: each block goes into the
    /// view's shared vertex buffer and is drawn as a line strip placed at the chunk's lowest corner.
    /// </summary>
    private sealed class TrajectoryUpload
    {
        internal TrajectoryUpload(Camera camera)
        {
            Writer = new ChunkWriter(camera);
        }

        internal ChunkWriter Writer { get; }

        internal sealed class ChunkWriter
        {
            private readonly Camera camera;

            internal ChunkWriter(Camera camera)
            {
                this.camera = camera;
            }

            internal void Write(ChunkPoint[] points, int offset, int count, in ChunkBounds bounds, object tag)
            {
                if (count < 2)
                    return;
                var xyz = new float[count * 3];
                for (int i = 0; i < count; i++)
                {
                    xyz[i * 3] = points[offset + i].X;
                    xyz[i * 3 + 1] = points[offset + i].Y;
                    xyz[i * 3 + 2] = points[offset + i].Z;
                }
                var handle = GCHandle.Alloc(xyz, GCHandleType.Pinned);
                try
                {
                    GLViewContext.Buffer.Set(IntPtr.Zero, xyz.Length * sizeof(float), handle.AddrOfPinnedObject());
                }
                finally
                {
                    handle.Free();
                }
                var modelview = OpenTK.Matrix4.CreateTranslation(
                    (float)(bounds.Min.X - camera.Center.X),
                    (float)(bounds.Min.Y - camera.Center.Y),
                    (float)(bounds.Min.Z - camera.Center.Z));
                GL.UniformMatrix4(GLViewContext.UniLoc_ModelView, false, ref modelview);
                GL.DrawArrays(PrimitiveType.LineStrip, 0, count);
            }
        }
    }
}
