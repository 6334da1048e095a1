/// <summary>
/// Holds one mutable string, set at construction and read or replaced through Text, with null
/// stored as given.
/// </summary>
internal class StringWrapper
{
    #region Fields

    private string text;

    #endregion Fields

    #region Constructors

    public StringWrapper(string text)
    {
        this.text = text;
    }

    #endregion Constructors

    #region Properties

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    #endregion Properties
}
