/// <summary>
/// Holds a single text value
/// </summary>
internal class TextHolder
{
    /// <summary>
    /// The text back-field
    /// </summary>
    private string text;
    /// <summary>
    /// Gets or sets the text
    /// </summary>
    public string Text
    {
        get
        {
            return this.text;
        }
        // Any value, including null, is accepted and stored as it is.
        set
        {
            this.text = value;
        }
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="TextHolder" /> class.
    /// </summary>
    /// <param name="text">The initial text</param>
    public TextHolder(string text)
    {
        // The constructor stores the value without any check.
        this.text = text;
    }
}
