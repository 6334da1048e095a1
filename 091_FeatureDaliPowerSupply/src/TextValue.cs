/// <summary>
/// Wraps one string that can be read and replaced after construction.
/// </summary>
internal class TextValue
{
    private string _value;

    public string Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public TextValue(string value)
    {
        _value = value;
    }
}
