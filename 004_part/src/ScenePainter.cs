/*
 * Chooses which Blocks of a BlockArchive to draw each frame and passes them to a drawer. On the
 * first pass of a frame (args.Times == 0), SelectNodes builds the node list from the frustum,
 * camera and DrawState. Trim then cuts that list to a row budget while keeping nodes that were
 * kept last time, and later passes reuse the list. RenderAll does the same for several painters,
 * and Distribute splits one shared budget among them and sets each painter's percentage share.
 * Painters built without draw formats have no sizeHolder, so Render and Invalidate do nothing for
 * them, and RenderAll needs every painter to have one.
 */
using System;
using System.Collections.Generic;

public partial class ScenePainter : IDisposable
{
  private const int Reserve = 8;
  private readonly BlockArchive archive;
  private readonly DrawState state;
  private readonly ManagedSizeHolder sizeHolder;
  private List<Block> nodes;
  /// <summary>
  /// Nodes kept by the last Trim; Trim keeps any of them again even when they now fall past the
  /// budget.
  /// </summary>
  private HashSet<Block> retained;
  private bool disposed;
  /// <summary>
  /// This painter's rounded-up percentage of the rows Distribute took, passed to sizeHolder.a by
  /// RenderAll; Render passes 100 instead.
  /// </summary>
  private int share;
  public ScenePainter(BlockArchive archive, DrawState state)
  {
    this.archive = archive;
    this.state = state;
  }

  public ScenePainter(BlockArchive archive, DrawState state, MsfView.OpenGL.GLDrawFormats formats)
  {
    this.archive = archive;
    this.state = state;
    this.sizeHolder = new ManagedSizeHolder(archive, formats);
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize((object) this);
  }

  public void Invalidate()
  {
    if (this.sizeHolder == null)
      return;
    this.sizeHolder.Dirty = true;
  }

  public bool Render(MsfView.GLViewRenderingEventArgs args)
  {
    // Without a sizeHolder nothing is drawn and true is returned.
    if (this.sizeHolder == null)
      return true;
    // Selection runs only on pass 0 of a frame; later passes draw the same nodes list.
    if (args.Times == 0)
    {
      this.nodes = this.SelectNodes(args.ViewFrustum.f(this.archive.bc), args.Camera, this.state.Count, this.state.Paint);
      // state.Index is the row budget for this painter alone.
      this.Trim(this.state.Index);
    }
    return this.sizeHolder.a(args, this.state, this.nodes, 100);
  }

  public bool RenderWith(MsfView.GLViewRenderingEventArgs args, a drawer, object tag)
  {
    if (args.Times == 0)
    {
      this.nodes = this.SelectNodes(args.ViewFrustum.f(this.archive.bc), args.Camera, this.state.Count, this.state.Paint);
      this.Trim(this.state.Index);
    }
    // Unlike Render, this needs no sizeHolder, because the given drawer does the drawing.
    return drawer.Draw(args, this.state, this.nodes, tag);
  }

  public static bool RenderAll(MsfView.GLViewRenderingEventArgs args, IList<ScenePainter> painters, int budget)
  {
    if (args.Times == 0)
    {
      // Every painter selects its nodes before Distribute, because Distribute compares the heads
      // of all the lists.
      foreach (ScenePainter painter in (IEnumerable<ScenePainter>) painters)
        painter.nodes = painter.SelectNodes(args.ViewFrustum.f(painter.archive.bc), args.Camera, painter.state.Count, painter.state.Paint);
      ScenePainter.Distribute(painters, budget);
    }
    // Stays true only if every painter's sizeHolder.a returns true; the loop does not stop at a
    // false, so every painter still draws.
    bool flag = true;
    for (int index = 0; index < painters.Count; ++index)
    {
      if (!painters[index].sizeHolder.a(args, painters[index].state, painters[index].nodes, painters[index].share))
        flag = false;
    }
    return flag;
  }

  public void ClearNodes()
  {
    // nodes must already be set by an earlier render pass. Clearing retained means the next Trim
    // keeps nodes by budget alone.
    this.nodes.Clear();
    this.retained?.Clear();
  }

  protected virtual void Dispose(bool disposing)
  {
    if (this.disposed)
      return;
    if (disposing && this.sizeHolder != null)
      this.sizeHolder.Dispose();
    this.disposed = true;
  }

  private static bool IsVisible(Block node, CullMode mode)
  {
    // Mode a keeps every node, b keeps nodes whose Axis.a value is below Row, and c keeps nodes
    // whose Axis.a value is above 0; any other mode throws.
    switch (mode)
    {
      case CullMode.a:
        return true;
      case CullMode.b:
        return node.GetValue(Axis.a) < node.Row;
      case CullMode.c:
        return node.GetValue(Axis.a) > 0;
      default:
        throw new ArgumentOutOfRangeException(nameof (mode));
    }
  }

  private void Trim(int budget)
  {
    // total adds the rows of every visited node and kept adds only the rows of kept nodes.
    // Example: with budget 100, rows 60, 50, 30 and nothing retained, the totals are 60, 110, 140,
    // so only the first node is kept; a smaller node later in the list cannot fit once total has
    // passed the budget.
    HashSet<Block> hashSet = new HashSet<Block>();
    List<Block> blockList = new List<Block>();
    long total = 0;
    long kept = 0;
    for (int index = 0; index < this.nodes.Count; ++index)
    {
      total += this.nodes[index].Row;
      if (total <= (long) budget || this.retained != null && this.retained.Contains(this.nodes[index]))
      {
        blockList.Add(this.nodes[index]);
        hashSet.Add(this.nodes[index]);
        kept += this.nodes[index].Row;
      }
      // Retained nodes can push kept past the budget, so the walk stops once kept exceeds 1.5
      // times the budget, which is 150 for a budget of 100.
      if ((double) kept > (double) budget * 1.5)
        break;
    }
    this.nodes = blockList;
    // Only the nodes kept now get the carry-over on the next Trim.
    this.retained = hashSet;
  }

  private List<Block> CollectAll()
  {
    // Returns every node that Matches passes to the visitor, in visit order, and sets the Mark of
    // each to 100.
    ScenePainter.NodeCollector collector = new ScenePainter.NodeCollector();
    collector.Nodes = new List<Block>();
    this.archive.Matches(new NodeVisitor(collector.Collect), (object) null);
    return collector.Nodes;
  }

  [Serializable]
  private sealed class DescendingYComparer
  {
    public static readonly ScenePainter.DescendingYComparer Instance = new ScenePainter.DescendingYComparer();
    public static Comparison<Block> SortComparison;

    public DescendingYComparer()
    {
    }

    /// <summary>
    /// Puts higher Mark first: Marks 30 and 70 sort as 70, 30.
    /// </summary>
    internal int Compare(Block left, Block right)
    {
      return right.Mark.CompareTo(left.Mark);
    }
  }

  private sealed class NodeCollector
  {
    public List<Block> Nodes;

    public NodeCollector()
    {
    }

    internal DrawResult Collect(BlockArchive archive, Block node, int depth, object state)
    {
      node.Mark = 100;
      this.Nodes.Add(node);
      return DrawResult.b;
    }
  }

  /// <summary>
  /// Greedy merge across painters: each round looks at every painter's next untaken node and picks
  /// the one with the highest Mark, with ties going to the lowest painter index because the
  /// comparison is strict, then takes it if the total rows stay within the budget.
  /// </summary>
  private static void Distribute(IList<ScenePainter> painters, int budget)
  {
    int[] taken = new int[painters.Count];
    int[] sums = new int[painters.Count];
    int total = 0;
    while (true)
    {
      Block best = (Block) null;
      int bestIndex = 0;
      for (int index = 0; index < painters.Count; ++index)
      {
        List<Block> nodes = painters[index].nodes;
        if (taken[index] < nodes.Count && (best == null || nodes[taken[index]].Mark > best.Mark))
        {
          best = nodes[taken[index]];
          bestIndex = index;
        }
      }
      // Stops at the first best node that does not fit, even if a smaller node at another
      // painter's head would fit.
      if (best != null && (long) total + (long) best.Row <= (long) budget)
      {
        ++taken[bestIndex];
        sums[bestIndex] += best.Row;
        total += best.Row;
      }
      else
        break;
    }
    for (int index = 0; index < painters.Count; ++index)
    {
      // Each painter's taken rows become its own Trim budget, and nodes it retained from the
      // previous Trim may still add more.
      painters[index].Trim(sums[index]);
      // Rounded up: sums 1 and 2 out of a total of 3 give shares 34 and 67.
      painters[index].share = (int) Math.Ceiling((double) sums[index] * 100.0 / (double) total);
    }
  }
}
