/*
 * Wraps field a, exposes a.g as a Width that must be positive, and prints a followed by the
 * formatted b.
 */
using System;

public partial class LineStyle : EntityBase
{
	public LineStyle(LineStyle source)
	{
		this.a = source.a;
		this.b = source.b;
	}

	public double Width
	{
		get
		{
			return this.a.g;
		}
		set
		{
			// Zero and negative widths throw before a.g is changed.
			if (value <= 0d)
			{
				throw new ArgumentException(ResourceStrings.a(13523));
			}
			this.a.g = value;
		}
	}

	public override string ToString()
	{
		return string.Concat(this.a, string.Format(ResourceStrings.a(13475), this.b));
	}
}
