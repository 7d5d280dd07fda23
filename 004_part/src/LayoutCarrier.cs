/*
 * Measures the empty nested struct's unmanaged size with one-byte packing and stores it in
 * structSize.
 */
using System.Runtime.InteropServices;

internal partial class LayoutCarrier : StructLayoutBase
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private readonly struct ReadOnlyPackedLayout
    {
        static ReadOnlyPackedLayout() => structSize = Marshal.SizeOf(typeof(ReadOnlyPackedLayout));
    }
}
