/*
 * Fills a ScanCloud from an open point cloud file in one pass. The first 24 bytes of each record
 * give world X, Y and Z as doubles, and its other attributes come from fields matched by name; an
 * attribute with no matching field reads as 0. Origin is the lowest corner of all world positions,
 * so those positions are kept until the pass ends. Each point is then stored as floats relative to
 * Origin and handed to AddChunk in runs of at most PersistentBufferPool.SlotPoints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Msf.Geometry;

/// <summary>
/// A scan cloud filled from an open point cloud file (the session's scans): records start with X, Y
/// and Z as doubles; the other values are taken from the fields whose names tell what they are.
/// </summary>
internal partial class ScanCloud
{
    internal static ScanCloud FromReader(PointCloudReader reader)
    {
        // The first three fields are X, Y and Z, which are read by fixed offset instead.
        var fields = reader.Fields.Skip(3).ToList();
        // Picks the first field whose name contains any of the given words, ignoring case; with
        // none it yields null.
        PointField Find(params string[] names) => fields.FirstOrDefault(f => names.Any(n => f.Name.IndexOf(n, StringComparison.OrdinalIgnoreCase) >= 0));
        PointField reflectivity = Find("reflect", "intens"), time = Find("time"), angle = Find("angle"), pdop = Find("pdop"),
            scn = Find("scn", "scan", "file"), echo = Find("echo"), mirror = Find("mirror");

        var world = new List<(double X, double Y, double Z)>();
        var points = new List<ChunkPoint>();
        byte[] record = new byte[reader.RecordSize];
        reader.Rewind();
        // The stream wraps the record buffer itself, so each ReadRecord refills what the
        // BinaryReader sees; Value moves the position to the field's offset before each read.
        using (var stream = new MemoryStream(record))
        using (var binary = new BinaryReader(stream))
        {
            while (reader.ReadRecord(record, 0))
            {
                world.Add((BitConverter.ToDouble(record, 0), BitConverter.ToDouble(record, 8), BitConverter.ToDouble(record, 16)));
                double Value(PointField field)
                {
                    if (field == null)
                    {
                        return 0;
                    }
                    stream.Position = field.Offset;
                    return field.ToDouble(field.Read(binary));
                }
                points.Add(new ChunkPoint
                {
                    Reflectivity = (float)Value(reflectivity),
                    Time = (float)Value(time),
                    Angle = (float)Value(angle),
                    Pdop = (float)Value(pdop),
                    ScnFile = (byte)Value(scn),
                    Echo = (byte)Value(echo),
                    Mirror = (byte)Value(mirror),
                });
            }
        }
        reader.Rewind();

        // With no records the origin is 0,0,0; otherwise world X from 1000.5 to 1002.0 gives
        // origin X 1000.5 and stored X from 0 to 1.5.
        var origin = world.Count == 0
            ? new Point3(0, 0, 0)
            : new Point3(world.Min(p => p.X), world.Min(p => p.Y), world.Min(p => p.Z));
        var cloud = new ScanCloud(origin);
        for (int start = 0; start < points.Count; start += PersistentBufferPool.SlotPoints)
        {
            var chunk = new ChunkPoint[Math.Min(PersistentBufferPool.SlotPoints, points.Count - start)];
            for (int i = 0; i < chunk.Length; i++)
            {
                var p = points[start + i];
                var w = world[start + i];
                p.X = (float)(w.X - origin.X);
                p.Y = (float)(w.Y - origin.Y);
                p.Z = (float)(w.Z - origin.Z);
                chunk[i] = p;
            }
            cloud.AddChunk(chunk);
        }
        return cloud;
    }
}
