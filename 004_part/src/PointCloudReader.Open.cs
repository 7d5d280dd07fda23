using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Opening and writing the "MsfPcd" file: the ASCII signature, the format version, the field
/// table, then fixed-size records up to the end of the file.
/// </summary>
public partial class PointCloudReader
{
  /// <summary>False when the file does not start with the signature and the format version.</summary>
  public bool Open(string path)
  {
    Close();
    Reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read));
    if (!Reader.ReadBytes(SignatureBytes.Length).SequenceEqual(SignatureBytes) || Stream.Length - Stream.Position < 4 || (Format = Reader.ReadInt32()) != FormatVersion)
    {
      Close();
      return false;
    }
    fields = ReadFields(Reader, out fieldsSize);
    Attach(path, fieldsSize);
    return true;
  }

  /// <summary>Opens a headerless file of records of the given size, such as a conversion spill file.</summary>
  public void OpenChunk(string path, int recordSize)
  {
    Close();
    Reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read));
    fields = new List<PointField>();
    Attach(path, recordSize);
  }

  public void Close()
  {
    if (Reader != null)
    {
      Reader.Dispose();
      Reader = null;
    }
    IsLoaded = false;
  }

  /// <summary>Writes the signature, the format version and the field table; records follow.</summary>
  public static void WriteHeader(BinaryWriter writer, IReadOnlyCollection<PointField> fieldList)
  {
    writer.Write(SignatureBytes);
    writer.Write(FormatVersion);
    writer.Write(fieldList.Count);
    foreach (PointField field in fieldList)
    {
      writer.Write(field.Name);
      writer.Write((int) field.DataType);
      field.Write(writer, field.MinValue);
      field.Write(writer, field.MaxValue);
    }
  }

  private void Attach(string path, int recordSize)
  {
    FilePath = path;
    RecordSize = recordSize;
    dataOffset = Stream.Position;
    DataEnd = recordSize > 0 ? (Stream.Length - dataOffset) / recordSize : 0;
    PointCount = (int) DataEnd;
    currentRecord = 0;
    IsLoaded = true;
  }
}
