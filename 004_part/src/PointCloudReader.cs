/*
 * Reads fixed-size point records from a stream and tracks a record index so that reads stop at
 * DataEnd. A record's byte position is dataOffset plus its index times RecordSize. ReadFields
 * builds the field list whose sizes add up to that record size. Dispose runs Close once, and later
 * calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MsfPointCloud;

public partial class PointCloudReader : IDisposable
{
  public const int FormatVersion = 2;
  public static readonly byte[] SignatureBytes = Encoding.ASCII.GetBytes("MsfPcd");
  private static int instanceCount;
  private List<PointField> fields;
  private int fieldsSize;
  /// <summary>
  /// Byte position where record 0 begins; Rewind and SeekRecord both measure from here.
  /// </summary>
  private long dataOffset;
  private long currentRecord;
  private bool disposed;
  private bool isLoaded;
  private string filePath;
  private int format;
  public bool IsLoaded {
    get {
      return isLoaded;
    }
    private set {
      isLoaded = value;
    }
  }

  public string FilePath
  {
    get
    {
      return this.filePath;
    }

    private set
    {
      this.filePath = value;
    }
  }

  public int Format
  {
    get
    {
      return this.format;
    }

    private set
    {
      this.format = value;
    }
  }

  public int PointCount { get; private set; }

  public long DataEnd { get; internal set; }

  public int RecordSize { get; private set; }

  public IReadOnlyCollection<PointField> Fields
  {
    get
    {
      return (IReadOnlyCollection<PointField>) this.fields.AsReadOnly();
    }
  }

  protected BinaryReader Reader { get; private set; }

  protected Stream Stream
  {
    get
    {
      return this.Reader.BaseStream;
    }
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize((object) this);
  }

  public static byte[] GetMagicBytes()
  {
    // Returns a copy, so callers cannot alter the shared SignatureBytes array.
    return (byte[]) PointCloudReader.SignatureBytes.Clone();
  }

  public void Rewind()
  {
    this.Stream.Seek(this.dataOffset, SeekOrigin.Begin);
    this.currentRecord = 0L;
  }

  public void SeekRecord(long record)
  {
    // Example: with dataOffset 64 and RecordSize 12, record 3 starts at byte 100.
    this.Stream.Seek(this.dataOffset + record * (long) this.RecordSize, SeekOrigin.Begin);
    this.currentRecord = record;
  }

  public bool ReadRecord(byte[] buffer, int offset)
  {
    // DataEnd is compared with a record index here, so it acts as a record count; a short read
    // returns false and leaves currentRecord unchanged.
    if (this.currentRecord == this.DataEnd)
      return false;
    if (this.Reader.Read(buffer, offset, this.RecordSize) != this.RecordSize)
      return false;
    ++this.currentRecord;
    return true;
  }

  public int ReadRecords(byte[] buffer, int count)
  {
    // Clamps the request to the records left: at record 95 with DataEnd 100, a request for 10
    // reads 5. Records are always written starting at buffer index 0.
    if (this.currentRecord + (long) count >= this.DataEnd)
      count = (int) (this.DataEnd - this.currentRecord);
    if (count == 0)
      return 0;
    // A short read returns 0 and does not advance currentRecord.
    if (this.Reader.Read(buffer, 0, this.RecordSize * count) != this.RecordSize * count)
      return 0;
    this.currentRecord += (long) count;
    return count;
  }

  internal static List<PointField> ReadFields(BinaryReader reader, out int recordSize)
  {
    // Expected layout: an Int32 field count, then for each field a string name, an Int32 type
    // code, and a min and a max value in that field's own type.
    int capacity = reader.ReadInt32();
    if (capacity < 0)
      throw new InvalidDataException("The field count is negative.");
    List<PointField> fieldList = new List<PointField>();
    recordSize = 0;
    for (int index = 0; index < capacity; ++index)
    {
      PointField field = new PointField(reader.ReadString(), (MPcAddFieldDataType) reader.ReadInt32());
      field.MinValue = field.Read(reader);
      field.MaxValue = field.Read(reader);
      // Offsets are running sums of the sizes before them: Int16, Int32 and Double fields get
      // offsets 0, 2 and 6, and recordSize ends at 14.
      field.Offset = recordSize;
      fieldList.Add(field);
      recordSize += field.Size;
    }
    return fieldList;
  }

  protected virtual void Dispose(bool disposing)
  {
    // Repeated calls return here; Close runs only when disposing is true.
    if (this.disposed)
      return;
    if (disposing)
      this.Close();
    this.disposed = true;
  }
}
