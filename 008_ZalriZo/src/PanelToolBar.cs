/// <summary>
/// The tool bar of the offset panel: TelneTo's ScalableToolBar, also holding the clamp the panel
/// applies to the offsets it shows.
/// </summary>
internal class PanelToolBar : ScalableToolBar
{
    internal static double RestrictValue(double value, double min, double max)
    {
        return MathUtil.Clamp(value, min, max);
    }
}
