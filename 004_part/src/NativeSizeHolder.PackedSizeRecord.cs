/*
 * The nested empty struct's static constructor writes its one-byte-packed unmanaged size into
 * structSize.
 */
using System;
using System.Runtime.InteropServices;

public sealed partial class NativeSizeHolder : IDisposable
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct PackedSizeRecord
    {
        static PackedSizeRecord() => structSize = Marshal.SizeOf(typeof(PackedSizeRecord));
    }
}
