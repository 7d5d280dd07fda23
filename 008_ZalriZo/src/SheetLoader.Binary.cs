using System;
using Msf.UI;
using PelbedorMessage = Msf.UI.EMessage;

/// <summary>
/// The binary half of the INS/GNSS log. The file opens with a PackedHeader whose first field is the
/// header version, and holds the INS position records: a short record header (footerHeader, then
/// the GPS week as a ushort and the milliseconds of the week as a uint) and a body of the week
/// (uint), the seconds of the week, latitude, longitude, height, three velocities, roll, pitch and
/// azimuth as little-endian doubles, and a status word.
/// </summary>
internal partial class SheetLoader
{
    private const int RecordHeaderSize = 12;
    private const int RecordBodySize = 88;

    internal override SheetMetadata Data => Sheet;

    /// <summary>
    /// A file too short for the header or of another header version is no log. Every complete
    /// record becomes a sample (those of an earlier read are dropped) and widens the bounds
    /// (X longitude, Y latitude) and the time span.
    /// </summary>
    private unsafe void ReadBinaryHeader()
    {
        samples.Clear();
        if (_data.Length < PackedHeader.HeaderSize)
        {
            throw new MException(PelbedorMessage.InvalidFileFormat);
        }
        PackedHeader header;
        fixed (byte* p = _data)
        {
            header = *(PackedHeader*)p;
        }
        if (header.Flags != HeaderVersion)
        {
            throw new MException(PelbedorMessage.InvalidFileFormat);
        }

        PatternSearcher searcher = new PatternSearcher(footerHeader);
        int index = searcher.Search(_data, PackedHeader.HeaderSize, _data.Length);
        while (index != -1 && index + RecordHeaderSize + RecordBodySize <= _data.Length)
        {
            int body = index + RecordHeaderSize;
            LogSample sample = new LogSample
            {
                Time = FileTimeHelper.FromFileTimeParts(BitConverter.ToUInt16(_data, index + 6), BitConverter.ToUInt32(_data, index + 8)),
                Y = BitConverter.ToDouble(_data, body + 12),
                X = BitConverter.ToDouble(_data, body + 20),
                Z = BitConverter.ToDouble(_data, body + 28),
                Roll = BitConverter.ToDouble(_data, body + 60),
                Pitch = BitConverter.ToDouble(_data, body + 68),
                Heading = BitConverter.ToDouble(_data, body + 76),
            };
            samples.Add(sample);
            Sheet.MinX = Math.Min(Sheet.MinX, sample.X);
            Sheet.MaxX = Math.Max(Sheet.MaxX, sample.X);
            Sheet.MinY = Math.Min(Sheet.MinY, sample.Y);
            Sheet.MaxY = Math.Max(Sheet.MaxY, sample.Y);
            Sheet.MinTimestamp = samples.Count == 1 ? sample.Time : Math.Min(Sheet.MinTimestamp, sample.Time);
            Sheet.MaxTimestamp = Math.Max(Sheet.MaxTimestamp, sample.Time);
            index = searcher.Search(_data, body + RecordBodySize, _data.Length);
        }
    }
}
