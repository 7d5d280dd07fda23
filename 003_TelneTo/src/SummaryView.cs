public partial class SummaryView : EntityBase
{
	/// <summary>
	/// The text form is whatever the ToString of field p returns.
	/// </summary>
	public override string ToString()
	{
		return this.p.ToString();
	}
}
