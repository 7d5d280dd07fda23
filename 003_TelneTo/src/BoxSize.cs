/*
 * Keeps a Height and a Depth that must both be positive, alongside the fields a, j, k and l, and
 * offers a copy constructor and a two-part text form built from all six values.
 */
using System;

public partial class BoxSize : EntityBase
{
	public BoxSize(BoxSize source)
	{
		// Height and Depth are copied through their setters, so a non-positive source value throws
		// here.
		this.a = source.a;
		this.Height = source.Height;
		this.Depth = source.Depth;
		this.j = source.j;
		this.k = source.k;
		this.l = source.l;
	}

	public double Height
	{
		get
		{
			return this.c;
		}
		set
		{
			if (value <= 0d)
			{
				throw new ArgumentException(ResourceStrings.a(13433));
			}
			this.c = value;
		}
	}

	public double Depth
	{
		get
		{
			return this.d;
		}
		set
		{
			if (value <= 0d)
			{
				throw new ArgumentException(ResourceStrings.a(13419));
			}
			this.d = value;
		}
	}

	public override string ToString()
	{
		return string.Concat(
			string.Format(ResourceStrings.a(13336), this.a, this.Height, this.Depth),
			string.Format(ResourceStrings.a(14307), this.j, this.k, this.l));
	}
}
