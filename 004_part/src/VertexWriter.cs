/*
 * Writes vertex samples through a BinaryWriter. Close disposes the writer and clears the buffered
 * samples. Rewind seeks to the start and writes the header again, so it needs a writer that is
 * still open.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed partial class VertexWriter : IDisposable
{
    private IList<Record> records;
    private Record current;
    private BinaryWriter writer;

    private readonly List<VertexSample> samples = new List<VertexSample>();

    public void Dispose()
    {
        Close();
    }

    public void Close()
    {
        if (writer != null)
        {
            writer.Dispose();
            writer = null;
        }

        samples.Clear();
    }

    public void Rewind()
    {
        writer.BaseStream.Seek(0L, SeekOrigin.Begin);
        WriteHeader();
    }

    private readonly struct VertexSample
    {
        private readonly float z;
        private readonly byte[] payload;
        private readonly float x;
        private readonly float y;

        internal float X
        {
            get { return x; }
        }

        internal float Y
        {
            get { return y; }
        }

        internal void WriteTo(BinaryWriter output)
        {
            // Order is X, Y, z, then the raw payload, so each sample takes 12 bytes plus the
            // payload length.
            output.Write(X);
            output.Write(Y);
            output.Write(z);
            output.Write(payload, 0, payload.Length);
        }
    }
}
