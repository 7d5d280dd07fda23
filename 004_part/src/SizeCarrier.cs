/*
 * When its static constructor runs, the nested empty struct stores its packed unmanaged size in
 * structSize.
 */
using System.Runtime.InteropServices;

internal partial class SizeCarrier : StructLayoutBase
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private readonly struct PackedStructLayout
    {
        static PackedStructLayout() => structSize = Marshal.SizeOf(typeof(PackedStructLayout));
    }
}
