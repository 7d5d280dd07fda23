/*
 * Runs queries over a BlockArchive by passing its Matches method a NodeVisitor that is bound to a
 * small collector object. Each collector asks CreateHit to turn the visited Block into a NodeHit.
 * A null hit makes the visitor return DrawResult.c. Otherwise the collector counts, stores or
 * tests the hit and returns DrawResult.b, or DrawResult.a when the predicate rejects it. Results
 * live in collector fields, so they are read only after Matches returns.
 */
using System.Collections.Generic;

public partial class PointQuery
{
  private readonly BlockArchive archive;
  private readonly ConversionOptions options;
  private readonly PointFilter filter;
  public PointQuery(BlockArchive archive, bool useOptions, PointFilter filter = null)
  {
    this.archive = archive;
    // Scope is null when useOptions is false; otherwise it holds archive.Options as read at
    // construction.
    this.options = useOptions ? archive.Options : (ConversionOptions) null;
    this.filter = filter;
  }

  public ConversionOptions Scope
  {
    get
    {
      return this.options;
    }
  }

  public PointFilter Fallback
  {
    get
    {
      return this.filter;
    }
  }

  public long Count()
  {
    // A new collector is made on each call, so counts never carry over between calls.
    PointQuery.CountCollector collector = new PointQuery.CountCollector();
    collector.owner = this;
    collector.count = 0L;
    // The bool that Matches returns is discarded; the result comes from the collector's count.
    this.archive.Matches(new NodeVisitor(collector.Visit), (object) null);
    return collector.count;
  }

  public IEnumerable<NodeHit> Enumerate()
  {
    PointQuery.ListCollector collector = new PointQuery.ListCollector();
    collector.owner = this;
    collector.results = new List<NodeHit>();
    this.archive.Matches(new NodeVisitor(collector.Visit), (object) null);
    // Returns a list that is complete when the call returns, not a lazy sequence, so later archive
    // changes do not show up in it.
    return (IEnumerable<NodeHit>) collector.results;
  }

  public bool Exists(NodeFilter predicate, object state = null)
  {
    PointQuery.PredicateFilter predicateFilter = new PointQuery.PredicateFilter();
    predicateFilter.owner = this;
    predicateFilter.predicate = predicate;
    predicateFilter.state = state;
    // Unlike Count and Enumerate, this returns what Matches returns. The caller's state is passed
    // to Matches and is also kept for the predicate.
    return this.archive.Matches(new NodeVisitor(predicateFilter.Visit), predicateFilter.state);
  }

  private sealed class CountCollector
  {
    public PointQuery owner;
    public long count;

    public CountCollector()
    {
    }

    internal DrawResult Visit(BlockArchive archive, Block node, int depth, object state)
    {
      NodeHit hit = this.owner.CreateHit(node, depth);
      if (hit == null)
        return DrawResult.c;
      ++this.count;
      return DrawResult.b;
    }
  }

  private sealed class ListCollector
  {
    public PointQuery owner;
    public List<NodeHit> results;

    public ListCollector()
    {
    }

    internal DrawResult Visit(BlockArchive archive, Block node, int depth, object state)
    {
      if (!(this.owner.CreateHit(node, depth) is NodeHit hit))
        return DrawResult.c;
      this.results.Add(hit);
      return DrawResult.b;
    }
  }

  private sealed class PredicateFilter
  {
    public PointQuery owner;
    public NodeFilter predicate;
    public object state;

    public PredicateFilter()
    {
    }

    internal DrawResult Visit(BlockArchive archive, Block node, int depth, object visitState)
    {
      // The visitState argument is ignored in favor of the stored state. With no hit the result is
      // c; a hit that the predicate rejects gives a; a hit that passes gives b.
      return !(this.owner.CreateHit(node, depth) is NodeHit hit) ? DrawResult.c : (!this.predicate(this.owner.archive, hit, this.state) ? DrawResult.a : DrawResult.b);
    }
  }
}
