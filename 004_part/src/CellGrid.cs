using System;
using System.Collections.Generic;

/// <summary>
/// Occupancy grid over a node's cube: a cell takes the first point that falls in it, which makes
/// the node an evenly spaced sample of its points.
/// </summary>
internal sealed class CellGrid
{
  private readonly BoundingBox bounds;
  private readonly int divisions;
  private readonly HashSet<long> used = new HashSet<long>();

  internal CellGrid(in BoundingBox bounds, int divisions)
  {
    this.bounds = bounds;
    this.divisions = divisions;
  }

  internal bool TryAdd(double x, double y, double z)
  {
    return used.Add(((long) Cell(x, bounds.MinX, bounds.MaxX) * divisions + Cell(y, bounds.MinY, bounds.MaxY)) * divisions + Cell(z, bounds.MinZ, bounds.MaxZ));
  }

  private int Cell(double v, double min, double max)
  {
    int cell = (int) ((v - min) / (max - min) * divisions);
    return Math.Max(0, Math.Min(divisions - 1, cell));
  }
}
