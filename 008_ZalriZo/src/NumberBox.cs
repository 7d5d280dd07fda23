/// <summary>
/// The number box of the export and range dialogs: a <see cref="DecimalEdit"/> that also answers
/// to NumericValue, takes its width as DisplayWidth, and keeps the designer's drop-down, spin and
/// format settings (ApplyDropDownStyle, FormattingType, SpinButtonStyle, FormatKey) as given.
/// </summary>
internal class NumberBox : DecimalEdit
{
    public double NumericValue
    {
        get { return Value; }
        set { Value = value; }
    }

    public int DisplayWidth
    {
        get { return Width; }
        set { Width = value; }
    }

    public int ApplyDropDownStyle { get; set; }

    public int FormattingType { get; set; }

    public string SpinButtonStyle { get; set; }

    public string FormatKey { get; set; }
}
