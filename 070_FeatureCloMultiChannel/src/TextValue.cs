/// <summary>
/// Holds one mutable string, set at construction and changeable through Text.
/// </summary>
internal class TextValue
{
    private string _text;

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    public TextValue(string text)
    {
        _text = text;
    }
}
