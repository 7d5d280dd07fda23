/// <summary>
/// A block is hit when its subtree's bounds meet the region of the archive's options, or of the
/// fallback filter when the options are not used; with neither, every block is hit.
/// </summary>
public partial class PointQuery
{
  private NodeHit CreateHit(Block node, int depth)
  {
    PointFilter region = (PointFilter) this.options ?? this.filter;
    if (region != null && !region.Intersects(this.archive.GetBounds(node)))
      return null;
    return new NodeHit(node, depth, false, false);
  }
}
