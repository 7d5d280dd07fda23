/// <summary>
/// The number box's value, digits and range under the names ThresholdDialog's designer gives them.
/// </summary>
internal partial class DecimalEdit
{
    public double __n42dc869db5c3559c5d8cc69d
    {
        get { return DoubleValue; }
        set { DoubleValue = value; }
    }

    public int __n8b9794607bbcacfe485db95b
    {
        get { return Digits; }
        set { Digits = value; }
    }

    public double __naa52cd823b66ae2f51565341
    {
        get { return MaxValue; }
        set { MaxValue = value; }
    }

    public double __n216a6bbd2653609466e44d1a
    {
        get { return MinValue; }
        set { MinValue = value; }
    }
}
