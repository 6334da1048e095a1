/// <summary>
/// Mutable holder for one text value given at construction.
/// </summary>
internal class ParameterHolder
{
	private string text;

	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}

	public ParameterHolder(string text)
	{
		this.text = text;
	}
}
