using System;
using System.Runtime.InteropServices;

internal sealed partial class ManagedSizeHolder : IDisposable
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the field order and leaves no alignment gaps.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct PackedSizeSample
    {
        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size, which can differ from the managed size.
        /// </summary>
        static PackedSizeSample() => structSize = Marshal.SizeOf(typeof(PackedSizeSample));
    }
}
