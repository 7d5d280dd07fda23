/// <summary>
/// Mutable holder for one string that callers can read or replace.
/// </summary>
internal class TextHolder
{
	private string value;

	public string Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	public TextHolder(string value)
	{
		this.value = value;
	}
}
