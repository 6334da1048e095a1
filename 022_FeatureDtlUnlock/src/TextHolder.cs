/// <summary>
/// Wraps a single mutable string, set at construction and exposed through Text.
/// </summary>
class TextHolder
{
    private string m_Text;

    public string Text
    {
        get { return m_Text; }
        set { m_Text = value; }
    }

    public TextHolder(string text)
    {
        m_Text = text;
    }
}
