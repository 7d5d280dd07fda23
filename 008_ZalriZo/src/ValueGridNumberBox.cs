using System;

/// <summary>
/// The number boxes of the comparison and grid-coverage windows: TelneTo's MDoubleEdit under the
/// names their designers set (decimals, step, limits, caption width, unit, value type and
/// calculator colours).
/// </summary>
internal class ValueGridNumberBox : TelneTo.UI.MDoubleEdit
{
    public int DecimalPlaces
    {
        get { return Digits; }
        set { Digits = value; }
    }

    public double Increment { get; set; }

    public double Maximum
    {
        get { return MaxValue; }
        set { MaxValue = value; }
    }

    public double Minimum
    {
        get { return MinValue; }
        set { MinValue = value; }
    }

    public int LabelWidth { get; set; }

    public string Unit { get; set; }

    public Type DataType { get; set; }

    public CalculatorColors Calculator { get; } = new CalculatorColors();

    internal sealed class CalculatorColors
    {
        public System.Drawing.Color BackColor { get; set; }

        public C1.Win.C1Input.VisualStyle VisualStyle { get; set; }

        public C1.Win.C1Input.VisualStyle VisualStyleBaseStyle { get; set; }
    }
}
