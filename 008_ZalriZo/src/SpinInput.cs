/// <summary>
/// The whole-number box of the settings: TelneTo's MIntEdit, with its range under the names
/// Minimum and Maximum, its shown format set as a string, and a default taken when the box is
/// left empty.
/// </summary>
internal class SpinInput : TelneTo.UI.MIntEdit
{
    public new int Value
    {
        get { return IntValue; }
        set { IntValue = value; }
    }

    public int Minimum
    {
        get { return (int)MinValue; }
        set { MinValue = value; }
    }

    public int Maximum
    {
        get { return (int)MaxValue; }
        set { MaxValue = value; }
    }

    public int DefaultValue { get; set; }

    public new string DisplayFormat
    {
        get { return base.DisplayFormat.CustomFormat; }
        set { base.DisplayFormat.CustomFormat = value; }
    }

    protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(Text))
            IntValue = DefaultValue;
        base.OnValidating(e);
    }
}
