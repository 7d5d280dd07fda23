/// <summary>
/// Base of the classes whose nested packed struct measures its own unmanaged size.
/// </summary>
internal class StructLayoutBase
{
  protected static int structSize;
}
