/*
 * Reads a point file header and exposes a single position field from it. ReadHeader must run
 * first, since until then Points yields a null field.
 */
using System.Collections.Generic;
using System.IO;
using Msf.UI;
using MsfPointCloud.Properties;

partial class PointFileReader : StructLayoutBase
{
  const string FileSignature = "PointFile\0";
  readonly byte[] headerBuffer;

  PointField currentField;

  long pointCount;
  long recordSize;
  long dataOffsetBacking;

  public long DataOffset
  {
    get => dataOffsetBacking;
    private set => dataOffsetBacking = value;
  }

  public IEnumerable<PointField> Points
  {
    get
    {
      yield return currentField;
      yield break;
    }
  }

  /// <summary>
  /// Returns true or throws: the header text must match the resource string and the format id must
  /// be 0, after which the record size is read as a 32-bit integer.
  /// </summary>
  public bool ReadHeader(BinaryReader reader)
  {
    if (new string(reader.ReadChars(Resources.Header.Length)) != Resources.Header)
    {
      throw new MException(EMessage.InvalidFile);
    }
    if (reader.ReadInt32() != 0)
    {
      throw new MException(EMessage.InvalidPointFormatId);  //point format not supported
    }
    recordSize = reader.ReadInt32();

    currentField = new PointField(Resources.Position, MsfPointCloud.MPcAddFieldDataType.UInt16);
    return true;
  }

  public bool ValidateBody(BinaryReader reader)
  {
    return true;
  }

  public void Close()
  {
  }

  public PointFileReader()
  {
    headerBuffer = new byte[PackedSizeMarker.Size];
  }
}
