/// <summary>
/// Mutable wrapper holding one string, readable and replaceable through Text.
/// </summary>
internal class StringHolder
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

	public StringHolder(string value)
	{
		text = value;
	}
}
