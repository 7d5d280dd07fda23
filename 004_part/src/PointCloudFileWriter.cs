/*
 * Wraps a BinaryWriter for the output point file; Dispose closes it once and ignores later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed partial class PointCloudFileWriter : IDisposable
{

  readonly int recordSize;
  readonly long capacity;
  readonly BinaryWriter      writer;
  bool           headerWritten;
  IReadOnlyCollection<PointField> fields;
  long           written;
  bool           disposed;

  readonly SortedDictionary<int, Block> blocks;

  public void Dispose()
  {
    if(disposed)
      return;
    writer.Dispose();
    disposed = true;
  }

  /// <summary>
  /// Writes the field count, then for each field its name, its data type as an int, and its minimum
  /// and maximum in the field's own encoding.
  /// </summary>
  private void WriteFieldTable()
  {
    writer.Write(fields.Count);
    foreach (PointField field in fields) {
      writer.Write(field.Name);
      writer.Write((int)field.DataType);
      field.Write(writer, field.MinValue);
      field.Write(writer, field.MaxValue);
    }
  }
}
