/// <summary>
/// Wraps one Block, fixed at construction, and exposes it read-only.
/// </summary>
public class NodeHandle
{
  private readonly Block node;
  public NodeHandle(Block node)
  {
    this.node = node;
  }

  public Block Node
  {
    get
    {
      return this.node;
    }
  }
}
