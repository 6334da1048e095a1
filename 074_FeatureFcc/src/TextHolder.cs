/// <summary>
/// Holds a single text value.
/// </summary>
internal class TextHolder
{
    /// <summary>
    /// The held text may be null; neither the constructor nor the setter checks it.
    /// </summary>
    private string text;

    /// <summary>
    /// Gets or sets the held text.
    /// </summary>
    public string Text
    {
        // The getter and setter read and write the field directly, with no validation or change
        // notification.
        get => text;
        set => text = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextHolder"/> class.
    /// </summary>
    /// <param name="text">The text to hold.</param>
    public TextHolder(string text)
    {
        this.text = text;
    }
}
