/// <summary>
/// Wraps one mutable string, and the constructor and the Text setter write the same field.
/// </summary>
internal class StringHolder
{
    private string text;

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }

    public StringHolder(string text)
    {
        this.text = text;
    }
}
