/*
 * A shared set of colors, pens and brushes for the custom controls. Fixed grays come from the
 * stock Pens and Brushes. The accent and the custom dark and light tones are created on first use
 * and cached in static fields, so every caller shares one instance and must not dispose what it
 * gets back.
 */
using System.Drawing;

public static class Palette
{
	private static Pen accentPen = null;

	private static Brush accentBrush = null;

	private static Brush darkestBrush = null;

	private static Brush darkerBrush = null;

	private static Brush darkBrush = null;

	private static Brush lightestBrush = null;

	/// <summary>
	/// SetAccent changes this value, but AccentPen and AccentBrush keep whatever color Accent had
	/// when each was first read.
	/// </summary>
	private static Color accent = Color.FromArgb(227, 114, 0);

	public static Color Accent
	{
		get
		{
			return accent;
		}
		private set
		{
			accent = value;
		}
	}

	/// <summary>
	/// These return a new Color value on each read; only the brushes built from them are cached.
	/// </summary>
	public static Color Darkest => Color.FromArgb(32, 32, 32);

	public static Color Darker => Color.FromArgb(64, 64, 64);

	public static Color Dark => Color.FromArgb(90, 90, 90);

	public static Color NeutralGray => Color.Gray;

	public static Color SilverTone => Color.Silver;

	public static Color LightGray => Color.Gainsboro;

	public static Color Lightest => Color.FromArgb(240, 240, 240);

	public static Color Ink => Color.Black;

	public static Color Paper => Color.White;

	public static Pen AccentPen => accentPen ?? (accentPen = new Pen(Accent));

	public static Pen GrayPen => Pens.Gray;

	public static Pen LightGrayPen => Pens.Gainsboro;

	public static Pen InkPen => Pens.Black;

	public static Pen PaperPen => Pens.White;

	public static Brush AccentBrush => accentBrush ?? (accentBrush = new SolidBrush(Accent));

	public static Brush DarkestBrush => darkestBrush ?? (darkestBrush = new SolidBrush(Darkest));

	public static Brush DarkerBrush => darkerBrush ?? (darkerBrush = new SolidBrush(Darker));

	public static Brush DarkBrush => darkBrush ?? (darkBrush = new SolidBrush(Dark));

	public static Brush GrayBrush => Brushes.Gray;

	public static Brush SilverBrush => Brushes.Silver;

	public static Brush LightGrayBrush => Brushes.Gainsboro;

	public static Brush LightestBrush => lightestBrush ?? (lightestBrush = new SolidBrush(Lightest));

	public static Brush InkBrush => Brushes.Black;

	public static Brush PaperBrush => Brushes.White;

	public static void SetAccent(Color color)
	{
		Accent = color;
	}
}
