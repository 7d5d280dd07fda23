/// <summary>
/// The number boxes of the import dialog (distance limits, Z offset): a <see cref="DecimalEdit"/>
/// under the names its designer sets (decimals, limits), keeping the caption width and unit as given.
/// </summary>
internal class ImportNumberBox : DecimalEdit
{
    public int DecimalPlaces
    {
        get { return Digits; }
        set { Digits = value; }
    }

    public double MaximumValue
    {
        get { return MaxValue; }
        set { MaxValue = value; }
    }

    public double MinimumValue
    {
        get { return MinValue; }
        set { MinValue = value; }
    }

    public int TextWidth { get; set; }

    public string UnitText { get; set; }
}
