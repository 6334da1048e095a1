/// <summary>
/// Holds one string that callers read and replace through Text, unchecked, so null is accepted.
/// </summary>
internal class TextHolder
{
    private string text;

    public string Text
    {
        get => this.text;
        set => this.text = value;
    }

    public TextHolder(string text)
    {
        this.text = text;
    }
}
