namespace MsfPointCloud
{
  /// <summary>
  /// Per-point field types; the numbering is the one E57Reader shares with the native library.
  /// </summary>
  public enum MPcAddFieldDataType
  {
    Int8,
    Int16,
    Int32,
    Int64,
    UInt8,
    UInt16,
    UInt32,
    UInt64,
    Float,
    Double,
  }
}
