/// <summary>
/// The colour space a <see cref="ColorGradient" /> blends its stops in.
/// </summary>
public enum ColorSpace
{
    Rgb
}
