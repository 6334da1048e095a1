/// <summary>
/// Wraps one mutable name string, set at construction and reassignable afterward.
/// </summary>
internal class NameHolder
{
    private string _name;

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public NameHolder(string name)
    {
        _name = name;
    }
}
