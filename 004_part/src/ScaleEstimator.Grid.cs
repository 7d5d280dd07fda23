/// <summary>
/// Counts the points of the root pass on a grid over the conversion extent (seen from above).
/// Clouds above LargeCloudThreshold are sampled every factor-th point, each sample counting factor
/// times.
/// </summary>
partial class ScaleEstimator
{
  const int GridSize = 64;
  private readonly BoundingBox extent;
  private readonly long step;
  private long seen;

  internal ScaleEstimator(ConversionOptions options, long count, double factor)
  {
    extent = options.Bounds;
    sampleCount = count;
    step = count > LargeCloudThreshold ? (long) factor : 1;
    columns = GridSize;
    rows = GridSize;
    cellCounts = new long[columns][];
    for (int i = 0; i < columns; i++)
      cellCounts[i] = new long[rows];
  }

  internal void Add(double x, double y)
  {
    if (seen++ % step != 0)
      return;
    cellCounts[Cell(x, extent.MinX, extent.MaxX, columns)][Cell(y, extent.MinY, extent.MaxY, rows)] += step;
  }

  private static long Cell(double v, double min, double max, long cells)
  {
    long cell = max > min ? (long) ((v - min) / (max - min) * cells) : 0;
    return cell < 0 ? 0 : cell >= cells ? cells - 1 : cell;
  }
}
