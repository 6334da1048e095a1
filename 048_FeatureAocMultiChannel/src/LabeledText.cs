/// <summary>
/// Holds one mutable string, set in the constructor and exposed through Label.
/// </summary>
internal class LabeledText
{
	private string _exampleString;
	public string Label
	{
		set { _exampleString = value; }
		get { return _exampleString; }
	}

	public LabeledText(string str)
	{
		_exampleString = str;
	}
}
