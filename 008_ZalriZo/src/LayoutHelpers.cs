/*
 * Computes the packed marshalled size of LayoutMetrics once and derives offsets from it by kind.
 */
using System.Runtime.InteropServices;

internal partial class LayoutHelpers
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private partial struct LayoutMetrics
    {
        internal int ColumnWidth
        {
            get { return columnWidth; }
        }

        private static int ComputeOffset(int kind)
        {
            // Kind 2 subtracts 36 and kind 3 subtracts 28; any other kind gives the full size.
            // With size 100, kind 3 returns 72.
            if (kind == 2)
                return size - 36;
            if (kind == 3)
                return size - 28;
            return size;
        }

        static LayoutMetrics()
        {
            size = Marshal.SizeOf(typeof(LayoutMetrics));
        }
    }
}
