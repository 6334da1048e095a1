/// <summary>
/// Holds one mutable string label, set by the constructor and read or replaced through a property.
/// </summary>
internal class LabelHolder
{
    private string _label;

    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }

    public LabelHolder(string label)
    {
        _label = label;
    }
}
