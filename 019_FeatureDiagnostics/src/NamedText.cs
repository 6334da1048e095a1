/// <summary>
/// Holds one mutable string, set at construction and replaceable through Text.
/// </summary>
internal class NamedText {
    private string _text;
    public string Text { get { return _text; } set { _text = value; } }

    public NamedText(string text) {
        _text = text;
    }
}
