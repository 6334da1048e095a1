/// <summary>
/// Holds one mutable string, set at construction and changeable through Text.
/// </summary>
internal class NamedText
{
    string _text;

    public string Text { get => _text; set => _text = value; }

    public NamedText(string value)
    {
        Text = value;
    }
}
