/*
 * Describes an inclusive range of records and the merged field layout for it. AddFields parses
 * each name into a field set, merges fields that match by name and data type, then assigns byte
 * offsets; WriteHeader then emits a signature line followed by one line listing every merged
 * field.
 */
using System.Collections.Generic;
using System.IO;

class ChunkRange
{
  readonly List<PointField> fields = new List<PointField>();
  readonly long first;
  readonly long last;
  PointField[][] fieldSets;
  int recordSize;
  int fieldCount;
  byte[] buffer;
  long count;
  ProgressReporter progress;

  internal ChunkRange(long start, long length)
  {
    first = start;
    // last is inclusive: start 100 and length 50 give 149, while a length of long.MaxValue marks
    // an open-ended range.
    last = length != long.MaxValue ? start + length - 1 : long.MaxValue;
  }

  private bool AddFields(string[] names, object context)
  {
    fieldSets = new PointField[names.Length][];
    int set = 0;
    foreach (string name in names)
    {
      fieldSets[set] = FieldParser.Parse(name, context);
      if (fieldSets[set] == null)
      {
        return false;
      }

      for (int i = 0; i < fieldSets[set].Length; i++)
      {
        int existing = fields.FindIndex(cf => cf.Name == fieldSets[set][i].Name && cf.DataType == fieldSets[set][i].DataType);
        if (existing == -1)
        {
          fields.Add(fieldSets[set][i]);
        }
        else
        {
          // Reusing the stored instance makes every set share one offset for a repeated field.
          fieldSets[set][i] = fields[existing];
        }
      }
      set++;
    }
    int offset = 0;
    foreach (PointField field in fields)
    {
      field.Offset = offset;
      offset += field.Size;
    }
    recordSize = offset;
    return      true;
  }

  private void WriteHeader(TextWriter writer)
  {
    writer.Write(@"vcgtri-v1.0
");
    foreach (PointField field in fields)
    {
      writer.Write(' ');
      writer.Write(field.Name);
      writer.Write("::");
      writer.Write(field.DataType.ToString());
      writer.Write(' ');
    }
    writer.WriteLine();
  }
}
