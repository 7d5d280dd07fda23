/*
 * Describes one typed column of a point record: its name, data type, byte size, byte offset within
 * the record, and a running minimum and maximum. Values are passed around boxed as IComparable.
 * Every conversion switches on DataType and unboxes to that exact type, so a value must be boxed
 * as the type that matches DataType. Read and Write move one value through a BinaryReader or
 * BinaryWriter in that type's binary form. UpdateRange widens the range one value at a time.
 */
using System;
using System.IO;
using MsfPointCloud;

public class PointField
{
  private readonly string name;
  private readonly MPcAddFieldDataType dataType;
  private IComparable minValue;
  private IComparable maxValue;
  private int offset;
  public PointField(string name, MPcAddFieldDataType dataType)
  {
    this.name = name;
    this.dataType = dataType;
    // The range starts inverted, with the minimum at the type's largest value and the maximum at
    // its smallest, so the first UpdateRange call replaces both; for UInt8, MinValue starts at 255
    // and MaxValue at 0.
    this.MinValue = this.GetTypeMaxValue();
    this.MaxValue = this.GetTypeMinValue();
  }

  public string Name
  {
    get
    {
      return this.name;
    }
  }

  public MPcAddFieldDataType DataType
  {
    get
    {
      return this.dataType;
    }
  }

  public IComparable MinValue
  {
    get
    {
      return this.minValue;
    }

    set
    {
      this.minValue = value;
    }
  }

  public IComparable MaxValue
  {
    get
    {
      return this.maxValue;
    }

    set
    {
      this.maxValue = value;
    }
  }

  public int Offset
  {
    get
    {
      return this.offset;
    }

    set
    {
      this.offset = value;
    }
  }

  public int Size
  {
    get
    {
      // Depends only on the data type; an unknown type has size 0 and adds nothing to a record's
      // size in ReadFields.
      return PointField.SizeOf(this.DataType);
    }
  }

  public bool IsSupported
  {
    get
    {
      // Only Float and Double report unsupported; every integer type and any unrecognized type
      // code report supported.
      switch (this.DataType)
      {
        case MPcAddFieldDataType.Float:
        case MPcAddFieldDataType.Double:
          return false;
        default:
          return true;
      }
    }
  }

  public static int SizeOf(MPcAddFieldDataType dataType)
  {
    // These sizes match the byte counts that Read and Write use for each type, so offsets built
    // from them line up with the values inside a record.
    switch (dataType)
    {
      case MPcAddFieldDataType.Int8:
        return 1;
      case MPcAddFieldDataType.Int16:
        return 2;
      case MPcAddFieldDataType.Int32:
        return 4;
      case MPcAddFieldDataType.Int64:
        return 8;
      case MPcAddFieldDataType.UInt8:
        return 1;
      case MPcAddFieldDataType.UInt16:
        return 2;
      case MPcAddFieldDataType.UInt32:
        return 4;
      case MPcAddFieldDataType.UInt64:
        return 8;
      case MPcAddFieldDataType.Float:
        return 4;
      case MPcAddFieldDataType.Double:
        return 8;
      // An unrecognized type code has size 0, which is consistent with Read consuming no bytes and
      // Write writing none.
      default:
        return 0;
    }
  }

  public void UpdateRange(IComparable value)
  {
    // CompareTo on a boxed primitive throws ArgumentException when the other value has a different
    // type, so value must be boxed as the same type as MinValue and MaxValue. Example: for a
    // UInt16 field with range 10..20, a value of 5 sets MinValue to 5 and leaves MaxValue at 20.
    if (value.CompareTo((object) this.MinValue) < 0)
      this.MinValue = value;
    // A value equal to or below the maximum returns early here, after the minimum has already been
    // checked.
    if (value.CompareTo((object) this.MaxValue) <= 0)
      return;
    this.MaxValue = value;
  }

  public float ToFloat(IComparable value)
  {
    // Unboxing needs the exact type: an Int32 field given a boxed long throws
    // InvalidCastException. Large 32-bit and 64-bit integers can round, because float keeps 24
    // bits of precision; for example, 16777217 becomes 16777216.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (float) (sbyte) (object) value;
      case MPcAddFieldDataType.Int16:
        return (float) (short) (object) value;
      case MPcAddFieldDataType.Int32:
        return (float) (int) (object) value;
      case MPcAddFieldDataType.Int64:
        return (float) (long) (object) value;
      case MPcAddFieldDataType.UInt8:
        return (float) (byte) (object) value;
      case MPcAddFieldDataType.UInt16:
        return (float) (ushort) (object) value;
      case MPcAddFieldDataType.UInt32:
        return (float) (uint) (object) value;
      case MPcAddFieldDataType.UInt64:
        return (float) (ulong) (object) value;
      case MPcAddFieldDataType.Float:
        return (float) (object) value;
      case MPcAddFieldDataType.Double:
        return (float) (double) (object) value;
      default:
        return 0.0f;
    }
  }

  public long ToLong(IComparable value)
  {
    // Float and Double values are truncated toward zero, so 2.9 gives 2 and -2.9 gives -2.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (long) (sbyte) (object) value;
      case MPcAddFieldDataType.Int16:
        return (long) (short) (object) value;
      case MPcAddFieldDataType.Int32:
        return (long) (int) (object) value;
      case MPcAddFieldDataType.Int64:
        return (long) (object) value;
      case MPcAddFieldDataType.UInt8:
        return (long) (byte) (object) value;
      case MPcAddFieldDataType.UInt16:
        return (long) (ushort) (object) value;
      case MPcAddFieldDataType.UInt32:
        return (long) (uint) (object) value;
      case MPcAddFieldDataType.UInt64:
        return (long) (ulong) (object) value;
      case MPcAddFieldDataType.Float:
        return (long) (float) (object) value;
      case MPcAddFieldDataType.Double:
        return (long) (double) (object) value;
      default:
        return 0;
    }
  }

  public double ToDouble(IComparable value)
  {
    // Integer types up to 32 bits convert exactly; 64-bit values above 2^53 in magnitude can
    // round.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (double) (sbyte) (object) value;
      case MPcAddFieldDataType.Int16:
        return (double) (short) (object) value;
      case MPcAddFieldDataType.Int32:
        return (double) (int) (object) value;
      case MPcAddFieldDataType.Int64:
        return (double) (long) (object) value;
      case MPcAddFieldDataType.UInt8:
        return (double) (byte) (object) value;
      case MPcAddFieldDataType.UInt16:
        return (double) (ushort) (object) value;
      case MPcAddFieldDataType.UInt32:
        return (double) (uint) (object) value;
      case MPcAddFieldDataType.UInt64:
        return (double) (ulong) (object) value;
      case MPcAddFieldDataType.Float:
        return (double) (float) (object) value;
      case MPcAddFieldDataType.Double:
        return (double) (object) value;
      default:
        return 0.0;
    }
  }

  public IComparable Read(BinaryReader reader)
  {
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (IComparable) reader.ReadSByte();
      case MPcAddFieldDataType.Int16:
        return (IComparable) reader.ReadInt16();
      case MPcAddFieldDataType.Int32:
        return (IComparable) reader.ReadInt32();
      case MPcAddFieldDataType.Int64:
        return (IComparable) reader.ReadInt64();
      case MPcAddFieldDataType.UInt8:
        return (IComparable) reader.ReadByte();
      case MPcAddFieldDataType.UInt16:
        return (IComparable) reader.ReadUInt16();
      case MPcAddFieldDataType.UInt32:
        return (IComparable) reader.ReadUInt32();
      case MPcAddFieldDataType.UInt64:
        return (IComparable) reader.ReadUInt64();
      case MPcAddFieldDataType.Float:
        return (IComparable) reader.ReadSingle();
      case MPcAddFieldDataType.Double:
        return (IComparable) reader.ReadDouble();
      default:
        return (IComparable) null;
    }
  }

  public void Write(BinaryWriter writer, IComparable value)
  {
    // The value must be boxed as the exact type for DataType, or the unboxing cast throws. An
    // unknown type writes nothing.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        writer.Write((sbyte) (object) value);
        break;
      case MPcAddFieldDataType.Int16:
        writer.Write((short) (object) value);
        break;
      case MPcAddFieldDataType.Int32:
        writer.Write((int) (object) value);
        break;
      case MPcAddFieldDataType.Int64:
        writer.Write((long) (object) value);
        break;
      case MPcAddFieldDataType.UInt8:
        writer.Write((byte) (object) value);
        break;
      case MPcAddFieldDataType.UInt16:
        writer.Write((ushort) (object) value);
        break;
      case MPcAddFieldDataType.UInt32:
        writer.Write((uint) (object) value);
        break;
      case MPcAddFieldDataType.UInt64:
        writer.Write((ulong) (object) value);
        break;
      case MPcAddFieldDataType.Float:
        writer.Write((float) (object) value);
        break;
      case MPcAddFieldDataType.Double:
        writer.Write((double) (object) value);
        break;
    }
  }

  public override string ToString()
  {
    // Reports only the name and type, not the range or offset.
    return $"Name : {this.Name}, Type : {this.DataType}";
  }

  private IComparable GetTypeMinValue()
  {
    // Used only as the starting MaxValue. For Float and Double it is the most negative finite
    // value, not negative infinity.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (IComparable) sbyte.MinValue;
      case MPcAddFieldDataType.Int16:
        return (IComparable) short.MinValue;
      case MPcAddFieldDataType.Int32:
        return (IComparable) int.MinValue;
      case MPcAddFieldDataType.Int64:
        return (IComparable) long.MinValue;
      case MPcAddFieldDataType.UInt8:
        return (IComparable) (byte) 0;
      case MPcAddFieldDataType.UInt16:
        return (IComparable) (ushort) 0;
      case MPcAddFieldDataType.UInt32:
        return (IComparable) 0U;
      case MPcAddFieldDataType.UInt64:
        return (IComparable) 0UL;
      case MPcAddFieldDataType.Float:
        return (IComparable) float.MinValue;
      case MPcAddFieldDataType.Double:
        return (IComparable) double.MinValue;
      default:
        return (IComparable) null;
    }
  }

  private IComparable GetTypeMaxValue()
  {
    // Used only as the starting MinValue. For Float and Double it is the largest finite value, not
    // positive infinity.
    switch (this.DataType)
    {
      case MPcAddFieldDataType.Int8:
        return (IComparable) sbyte.MaxValue;
      case MPcAddFieldDataType.Int16:
        return (IComparable) short.MaxValue;
      case MPcAddFieldDataType.Int32:
        return (IComparable) int.MaxValue;
      case MPcAddFieldDataType.Int64:
        return (IComparable) long.MaxValue;
      case MPcAddFieldDataType.UInt8:
        return (IComparable) byte.MaxValue;
      case MPcAddFieldDataType.UInt16:
        return (IComparable) ushort.MaxValue;
      case MPcAddFieldDataType.UInt32:
        return (IComparable) uint.MaxValue;
      case MPcAddFieldDataType.UInt64:
        return (IComparable) ulong.MaxValue;
      case MPcAddFieldDataType.Float:
        return (IComparable) float.MaxValue;
      case MPcAddFieldDataType.Double:
        return (IComparable) double.MaxValue;
      default:
        return (IComparable) null;
    }
  }
}
