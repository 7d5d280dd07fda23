using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;

/// <summary>
/// The number box of the panels and dialogs: TelneTo's MDoubleEdit under the names the designers
/// give its parts. Value is the number; DecimalPlaces and Precision are its Digits; Format and
/// NumberDisplayFormat its display format, InputFormat and NumberEditFormat its edit format; the
/// arrow keys step it by Increment.
/// </summary>
internal partial class DecimalEdit : TelneTo.UI.MDoubleEdit
{
    public new double Value
    {
        get { return DoubleValue; }
        set { DoubleValue = value; }
    }

    public int DecimalPlaces
    {
        get { return Digits; }
        set { Digits = value; }
    }

    public int Precision
    {
        get { return Digits; }
        set { Digits = value; }
    }

    public FormatInfo Format => DisplayFormat;

    public FormatInfo NumberDisplayFormat => DisplayFormat;

    public FormatInfo InputFormat => EditFormat;

    public FormatInfo NumberEditFormat => EditFormat;

    public double Increment { get; set; } = 1.0;

    /// <summary>
    /// The type of the number; the box keeps it as a double.
    /// </summary>
    public Type DataType { get; set; } = typeof(double);

    /// <summary>
    /// The look of the drop-down calculator.
    /// </summary>
    public CalculatorLook Calculator { get; } = new CalculatorLook();

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
        {
            DoubleValue += e.KeyCode == Keys.Up ? Increment : -Increment;
            e.Handled = true;
            return;
        }
        base.OnKeyDown(e);
    }

    internal sealed class CalculatorLook
    {
        public Color BackColor { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public VisualStyle VisualStyleBaseStyle { get; set; }
    }
}
