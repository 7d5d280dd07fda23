/// <summary>
/// Immutable pairing of a Block with an index and selected and highlighted flags, all fixed at
/// construction; the one-argument constructor leaves the index at 0 and both flags false.
/// </summary>
public class NodeHit
{
  private readonly Block node;
  private readonly int index;
  private readonly bool selected;
  private readonly bool highlighted;
  public NodeHit(Block node)
  {
    this.node = node;
  }

  public NodeHit(Block node, int index, bool selected, bool highlighted)
  {
    this.node = node;
    this.index = index;
    this.selected = selected;
    this.highlighted = highlighted;
  }

  public Block Node
  {
    get
    {
      return this.node;
    }
  }

  public int Index
  {
    get
    {
      return this.index;
    }
  }

  public bool IsSelected
  {
    get
    {
      return this.selected;
    }
  }

  public bool IsHighlighted
  {
    get
    {
      return this.highlighted;
    }
  }
}
