using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The value helpers HistogramBox draws with: a value range (BrightnessMprStretch, known to the
/// statistics code as ValueRange) and the clamp and fixed-decimal text it uses.
/// </summary>
internal static class MultiImageModel
{
    internal static double Clamp(double value, double min, double max)
    {
        return Math.Max(min, Math.Min(max, value));
    }

    internal static string FormatFixed(double value, int digits)
    {
        return value.ToString("F" + digits, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A range from up (the low end, Min) to low (the high end, Max).
    /// </summary>
    internal readonly struct BrightnessMprStretch
    {
        internal readonly double up;
        internal readonly double low;

        internal BrightnessMprStretch(double up, double low)
        {
            this.up = up;
            this.low = low;
        }

        internal double Min => up;

        internal double Max => low;
    }

    /// <summary>
    /// Counts of values in bins of equal width: HIST_SIZE bins over Range, the first starting at a
    /// whole multiple of the width at or below the smallest value, the last holding the largest.
    /// </summary>
    internal sealed class Histogram
    {
        private readonly int[] counts;

        internal Histogram(IEnumerable<double> values, double width)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (double v in values)
            {
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            if (min > max)
            {
                min = max = 0.0;
            }
            // 1E-9 of a bin absorbs the rounding of values that lie on a bin edge (9.9 / 0.1).
            double start = Math.Floor(min / width + 1E-9) * width;
            int size = (int)Math.Floor((max - start) / width + 1E-9) + 1;
            counts = new int[size];
            foreach (double v in values)
            {
                counts[Math.Min(size - 1, (int)Math.Floor((v - start) / width + 1E-9))]++;
            }
            Range = new BrightnessMprStretch(start, start + size * width);
            foreach (int c in counts)
            {
                HistMax = Math.Max(HistMax, c);
            }
        }

        internal BrightnessMprStretch Range { get; }

        internal int HIST_SIZE => counts.Length;

        internal int HistMax { get; }

        internal int HistVal(int index)
        {
            return counts[index];
        }
    }
}
