/*
 * Writes footer entries to a stream through a BinaryWriter, each as a length-prefixed name, an int
 * tag and a pair of values. Dispose closes the writer, and with it the stream, and can be called
 * twice.
 */
using System;
using System.IO;

internal sealed class RecordWriter : IDisposable
{
    private BinaryWriter _writer;

    internal RecordWriter(Stream s)
    {
        _writer = new BinaryWriter(s);
    }

    public void Dispose()
    {
        if (_writer != null)
        {
            _writer.Dispose();
            _writer = null;
        }
    }

    private void WriteFooterHeader(string name)
    {
        _writer.Write(name);
        _writer.Write(0);
        _writer.Write((byte)0);
        _writer.Write((byte)0);
    }

    private void WriteFooterDouble(string name)
    {
        _writer.Write(name);
        _writer.Write(9);
        _writer.Write(0d);
        _writer.Write(0d);
    }

    /// <summary>
    /// Tag 8 is followed by two floats, the first always zero.
    /// </summary>
    private void WriteFooterFloat(string name, float value)
    {
        _writer.Write(name);
        _writer.Write(8);
        _writer.Write(0f);
        _writer.Write(value);
    }
}
