/// <summary>
/// A point filter that adds only a read-only enabled flag.
/// </summary>
public class ConversionOptions : PointFilter
{
  readonly bool enabled;
}
