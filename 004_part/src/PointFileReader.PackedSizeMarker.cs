/*
 * Size holds the nested empty struct's unmanaged size with one-byte packing, set only by its
 * static constructor.
 */
using System.Runtime.InteropServices;

internal partial class PointFileReader : StructLayoutBase
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private readonly struct PackedSizeMarker
    {
        internal static readonly int Size;

        static PackedSizeMarker() => Size = Marshal.SizeOf(typeof(PackedSizeMarker));
    }
}
