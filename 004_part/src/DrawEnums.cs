/// <summary>Colour source of the points (b single colour, c intensity, d RGB, e a named field).</summary>
public enum DrawMode
{
  a,
  b,
  c,
  d,
  e,
}

/// <summary>Which blocks are drawn, by their count of points tagged <see cref="Axis.a"/>.</summary>
public enum CullMode
{
  a,
  b,
  c,
}

public enum LabelStyle
{
  a,
  b,
  c,
}

/// <summary>Visitor result: b descends, c skips the children, d stops the walk.</summary>
public enum DrawResult
{
  a,
  b,
  c,
  d,
}

/// <summary>Per-point tag kept in the side file; a block counts its points per tag.</summary>
public enum Axis : byte
{
  X,
  Y,
  Z,
  a,
}

internal enum ProgressStage
{
  Reading,
  FirstPass,
  SecondPass,
  Writing,
}

public delegate DrawResult NodeVisitor(BlockArchive archive, Block node, int depth, object state);

public delegate bool NodeFilter(BlockArchive archive, NodeHit hit, object state);
