/*
 * Holds a merged field layout for point records and writes it as a field table; the nested
 * RunningAverage accumulates values for averaging.
 */
using System.Collections.Generic;
using System.IO;

class PointLayout
{
  readonly List<PointField> fields = new List<PointField>();
  PointField[][] fieldSets;
  int recordSize;
  byte[] buffer;
  int bufferLength;
  byte[] output;
  long count;
  RunningAverage averageX;
  RunningAverage averageY;
  RunningAverage averageZ;
  ProgressReporter progress;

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
    return       true;
  }

  private void WriteFields(BinaryWriter writer)
  {
    writer.Write(fields.Count);
    foreach (PointField field in fields)
    {
      writer.Write(field.Name);
      writer.Write((int)field.DataType);
      field.Write(writer, field.MinValue);
      field.Write(writer, field.MaxValue);
    }
    return;
  }

  struct RunningAverage
  {
    double partialSum;
    double total;
    long count;

    internal void Add(double value)
    {
      // Every 131072 values the partial sum is folded into the total, so each partial sum covers a
      // bounded run of values.
      if (count % 131072 == 0)
      {
        total = total + partialSum;
        partialSum = 0;
      }
      partialSum = partialSum + value;
      count++;
    }

    internal double Average()
    {
      // With no values added this is 0/0, which is NaN.
      return (total + partialSum) / count;
    }
  }
}
