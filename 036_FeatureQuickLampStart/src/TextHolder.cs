/// <summary>
/// Mutable holder for one string, set in the constructor or through Text.
/// </summary>
class TextHolder
{
    private string _text;
    public string Text { get { return _text; } set { _text = value; } }
    public TextHolder(string text)
    {
        _text = text;
    }

}
