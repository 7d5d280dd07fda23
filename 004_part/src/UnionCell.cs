/*
 * Explicit layout puts Tag over Flags at byte 0 and Handle at byte 1.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
public struct UnionCell
{
    [FieldOffset(0)]
    public byte Flags;
    [FieldOffset(1)]
    public Axis Handle;

    [FieldOffset(0)]
    public byte Tag;

    public static readonly int RecordSize = sizeof(byte) * 2;
}
