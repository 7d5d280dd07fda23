using System;
using MsfPointCloud;

/// <summary>
/// Turns a column description "Name" or "Name::Type" (the form ChunkRange writes) into its fields.
/// A column without a type is a Double; an unknown type gives null.
/// </summary>
internal static class FieldParser
{
  internal static PointField[] Parse(string text, object context)
  {
    string[] parts = text.Trim().Split(new[] { "::" }, StringSplitOptions.None);
    MPcAddFieldDataType type = MPcAddFieldDataType.Double;
    if (parts.Length > 2 || parts[0].Length == 0 || parts.Length == 2 && !Enum.TryParse(parts[1], out type))
      return null;
    return new[] { new PointField(parts[0], type) };
  }
}
