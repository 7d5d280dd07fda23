/*
 * Turns read samples into a SampleIndex and keeps it as the binary file Samples.dat in the
 * project's data folder. Create projects each sample's position into Kind, while Save and Load
 * write and read a count followed by one fixed-order record per sample. Save and Load must
 * therefore change together. Both Create and Load call RebuildNodeBuffer on the new index before
 * returning it.
 */
using System.Collections.Generic;
using System.IO;
using MsfView.TileMap;
using Msf.Geometry;

/// <summary>
/// Building the index from read samples, and keeping it in the project's data folder.
/// </summary>
partial class SampleIndex
{
    private const string FileName = "Samples.dat";

    internal LinkedListNode<LogSample> FirstNode => First;

    internal LinkedListNode<LogSample> LastNode => Last;

    internal LinkedListNode<LogSample> FirstSample => First;

    internal LinkedListNode<LogSample> LastSample => Last;

    /// <summary>
    /// Sets each sample's Kind to its plane position in the EPSG system (X longitude, Y latitude
    /// in degrees) with offsetZ added to the height, then indexes the list.
    /// </summary>
    internal static SampleIndex Create(LinkedList<LogSample> samples, int epsg, double offsetZ)
    {
        CoordinateProjector projector = new CoordinateProjector();
        // The projector is set up once, and every sample in the loop uses the same EPSG code.
        projector.SetEpsgCode(epsg);
        foreach (LogSample sample in samples)
        {
            Point plane = projector.ToWorld(sample.X, sample.Y);
            // The offset applies only to the height: a sample with Z 50.0 and offsetZ 1.5 gets
            // Kind.Z 51.5, and its own Z stays 50.0.
            sample.Kind = new Point3(plane.X, plane.Y, sample.Z + offsetZ);
        }
        SampleIndex index = new SampleIndex(samples);
        index.RebuildNodeBuffer();
        return index;
    }

    internal void Save(string folder)
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, FileName))))
        {
            // The count goes first so Load knows how many records follow.
            writer.Write(Count);
            // Fields follow Load's read order: a 64-bit time, ten doubles, a single and a byte.
            foreach (LogSample s in _pointClouds)
            {
                writer.Write(s.Time);
                writer.Write(s.X);
                writer.Write(s.Y);
                writer.Write(s.Z);
                writer.Write(s.Roll);
                writer.Write(s.Pitch);
                writer.Write(s.Heading);
                writer.Write(s.Kind.X);
                writer.Write(s.Kind.Y);
                writer.Write(s.Kind.Z);
                writer.Write(s.Intensity);
                writer.Write(s.Range);
                writer.Write(s.Flags);
            }
        }
    }

    /// <summary>
    /// Null when the folder holds no sample file (no import done yet).
    /// </summary>
    internal static SampleIndex Load(string folder)
    {
        string path = Path.Combine(folder, FileName);
        // DisplayProject tests Index for null, so a project folder with no sample file still
        // opens.
        if (!File.Exists(path))
            return null;
        LinkedList<LogSample> samples = new LinkedList<LogSample>();
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            // A file that holds fewer records than its count ends in an EndOfStreamException from
            // the reader.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                LogSample s = new LogSample();
                s.Time = reader.ReadInt64();
                s.X = reader.ReadDouble();
                s.Y = reader.ReadDouble();
                s.Z = reader.ReadDouble();
                s.Roll = reader.ReadDouble();
                s.Pitch = reader.ReadDouble();
                s.Heading = reader.ReadDouble();
                s.Kind = new Point3(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
                s.Intensity = reader.ReadSingle();
                s.Range = reader.ReadDouble();
                s.Flags = reader.ReadByte();
                samples.AddLast(s);
            }
        }
        SampleIndex index = new SampleIndex(samples);
        index.RebuildNodeBuffer();
        return index;
    }
}
