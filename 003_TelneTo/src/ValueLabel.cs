public partial class ValueLabel : EntityBase
{
	/// <summary>
	/// The text form is whatever the ToString of field i returns.
	/// </summary>
	public override string ToString()
	{
		return this.i.ToString();
	}
}
