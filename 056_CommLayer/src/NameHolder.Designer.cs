internal class NameHolder
{
    private string text;
    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public NameHolder(string text)
    {
        this.text = text;
    }
}
