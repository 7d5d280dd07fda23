/*
 * Estimates point spacing from per-cell counts over a grid of columns by rows covering the extent.
 */
using System;

partial class ScaleEstimator
{
  const long LargeCloudThreshold = 104857600;
  private readonly long[][] cellCounts;
  private readonly long columns;
  private readonly long rows;
  double spacing;
  private readonly long sampleCount;
  internal double Spacing
  {
    get => spacing;
    private set => spacing = value;
  }
  internal long SampleCount => sampleCount;


  internal bool Estimate()
  {
    if (SampleCount < 3)
    {
      return false;
    }
    double sum = 0;
    long count = 0;
    foreach (long[] cells in cellCounts)
    {
      foreach (long cellCount in cells)
      {
        if (cellCount <= 0)
        {
          continue;
        }

        sum += cellCount;
        count++;
      }
    }
    // Takes the square root of the mean count of non-empty cells divided by cell area: a mean of
    // 16 over cells of area 4 gives density 2 and spacing 0.5.
    double density = Math.Sqrt(sum / count / (extent.Area / (columns * rows)));
    if (density <= 0) {
      return false;
    }

    Spacing = 1 / density;
    return true;
  }
}
