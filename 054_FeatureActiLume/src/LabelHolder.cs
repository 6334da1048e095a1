/// <summary>Holds a label text.</summary>
internal class LabelHolder
{
	private string text;

	/// <summary>The label text.</summary>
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

	/// <summary>Creates a holder for the given text.</summary>
	/// <param name="text">Label text.</param>
	public LabelHolder(string text)
	{
		this.text = text;
	}
}
