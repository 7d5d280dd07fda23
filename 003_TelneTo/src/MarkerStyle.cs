/*
 * A marker with a ShapeKind and a Size that must be positive; the short constructor forwards to a
 * fuller one and passes 0 as the third argument.
 */
using System;

public partial class MarkerStyle : EntityBase
{
	/// <summary>
	/// The defaults give Size 1 and angle 0, so (2, 3, ShapeKind.Star) is the same as (2, 3, 0,
	/// ShapeKind.Star, 1, 0).
	/// </summary>
	public MarkerStyle(double x, double y, ShapeKind shape, double size = 1d, double angle = 0d)
		: this(x, y, 0d, shape, size, angle)
	{
	}

	public MarkerStyle(MarkerStyle source)
	{
		this.a = source.a;
		// Size is copied through its setter, so a non-positive source Size throws.
		this.Shape = source.Shape;
		this.Size = source.Size;
		this.d = source.d;
	}

	public ShapeKind Shape
	{
		get
		{
			return this.m;
		}
		set
		{
			this.m = value;
		}
	}

	public double Size
	{
		get
		{
			return this.k;
		}
		set
		{
			if (value <= 0d)
			{
				throw new ArgumentException(ResourceStrings.a(14066));
			}
			this.k = value;
		}
	}

	public override string ToString()
	{
		return string.Format(ResourceStrings.a(14039), this.a, this.Shape, this.Size, this.d);
	}
}
