/// <summary>
/// Region filter for queries and conversion: an empty region lets everything through.
/// </summary>
public class PointFilter
{
  private BoundingBox bounds = BoundingBox.Empty;

  public BoundingBox Bounds
  {
    get => bounds;
    set => bounds = value;
  }

  internal bool Intersects(in BoundingBox box)
  {
    return bounds.IsEmpty || bounds.Intersects(in box);
  }
}
