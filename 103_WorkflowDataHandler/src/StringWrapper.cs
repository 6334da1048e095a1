/// <summary>
/// Holds one string that can be read and replaced through the Value property.
/// </summary>
internal class StringWrapper
{
    private string _value;

    public string Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public StringWrapper(string value)
    {
        _value = value;
    }
}
