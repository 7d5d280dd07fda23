public partial class TextLayer : EntityBase
{
	/// <summary>
	/// Starts with the flag y set, which matches the state every setter leaves behind.
	/// </summary>
	public TextLayer()
	{
		this.y = true;
	}

	public TextLayer(TextLayer source)
	{
		// y is set first; Label, EndAngle, StartAngle and Spacing then go through setters that set
		// it again, while a, d and e are copied directly.
		this.y = true;
		this.a = source.a;
		this.Label = source.Label;
		this.EndAngle = source.EndAngle;
		this.StartAngle = source.StartAngle;
		this.d = source.d;
		this.e = source.e;
		this.Spacing = source.Spacing;
	}

	public string Label
	{
		get
		{
			return this.u;
		}
		set
		{
			this.u = value;
			this.y = true;
		}
	}

	public double StartAngle
	{
		get
		{
			return this.w;
		}
		set
		{
			this.w = value;
			this.y = true;
		}
	}

	public double EndAngle
	{
		get
		{
			return this.v;
		}
		set
		{
			this.v = value;
			this.y = true;
		}
	}

	public double Spacing
	{
		get
		{
			return this.x;
		}
		set
		{
			this.x = value;
			this.y = true;
		}
	}

	public override string ToString()
	{
		return this.Label;
	}
}
