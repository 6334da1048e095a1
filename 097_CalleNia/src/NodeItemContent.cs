/// <summary>
/// Helper class to keep track of each individual node in tree view
/// </summary>
class NodeItemContent
{
    private string _val;

    public string Value
    {
        get { return _val; }
        set { _val = value; }
    }

    /// <summary>
    /// This stores the string as given, and null is accepted.
    /// </summary>
    public NodeItemContent(string value)
    {
        this._val = value;
    }
}
