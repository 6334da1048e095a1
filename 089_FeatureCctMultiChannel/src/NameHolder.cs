/// <summary>
///     Holds a name.
/// </summary>
internal class NameHolder
{
    private string _name;

    /// <summary>
    /// Stores the name as given, including null.
    /// </summary>
    public NameHolder(string name)
    {
        _name = name;
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
}
