/// <summary>
/// Wraps one mutable string, set at construction and exposed through Text.
/// </summary>
internal class TextHolder
{
    private string _content;
    public string Text
    {
        get { return this._content; }
        set { this._content = value; }
    }

    public TextHolder(string cont)
    {
        this._content = cont;
    }
}
