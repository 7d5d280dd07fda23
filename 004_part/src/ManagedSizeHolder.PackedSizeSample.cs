/*
 * Lays out a packed sample of three floats, five bytes and one float, and computes its unmanaged
 * size once, in the static constructor.
 */
using System;
using System.Runtime.InteropServices;

internal sealed partial class ManagedSizeHolder : IDisposable
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct PackedSizeSample
    {
        internal float X;
        internal float Y;
        internal float Z;
        internal byte R;
        internal byte G;
        internal byte B;
        internal byte A;
        internal byte Label;
        /// <summary>
        /// With Pack = 1 this float starts at offset 17, directly after Label, with no padding.
        /// </summary>
        internal float Value;

        /// <summary>Unmanaged size of one vertex (21 bytes).</summary>
        internal static int a => structSize;

        static PackedSizeSample() => structSize = Marshal.SizeOf(typeof(PackedSizeSample));
    }
}
