namespace ZalriZo.ViewSettingsUI
{
	/// <summary>
	/// The number boxes of the range dialog: a DecimalEdit with the C1 numeric-edit names the
	/// dialog's designer code sets (decimals, bounds, display format, calculator look).
	/// </summary>
	internal class RangeValueEdit : DecimalEdit
	{
		/// <summary>
		/// The decimals shown (MDoubleEdit's Digits).
		/// </summary>
		public int DecimalPlaces
		{
			get { return Digits; }
			set { Digits = value; }
		}

		public double Minimum
		{
			get { return MinValue; }
			set { MinValue = value; }
		}

		public double Maximum
		{
			get { return MaxValue; }
			set { MaxValue = value; }
		}

		/// <summary>
		/// A custom display format; empty keeps the format of DecimalPlaces.
		/// </summary>
		public string FormatString
		{
			get { return DisplayFormat.CustomFormat; }
			set { DisplayFormat.CustomFormat = string.IsNullOrEmpty( value ) ? "F" + Digits : value; }
		}

		/// <summary>
		/// The look of the box's calculator drop-down.
		/// </summary>
		public CalculatorLook Calculator { get; } = new CalculatorLook();

		internal sealed class CalculatorLook
		{
			public System.Drawing.Color BackColor { get; set; }
			public C1.Win.C1Input.VisualStyle VisualStyle { get; set; }
			public C1.Win.C1Input.VisualStyle VisualStyleBaseStyle { get; set; }
		}
	}
}
