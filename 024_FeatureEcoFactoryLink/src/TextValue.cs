/// <summary>
/// Holds a text value.
/// </summary>
internal class TextValue
{
    /// <summary>
    /// Stores the given text as it is, including null.
    /// </summary>
    public TextValue(string value)
    {
        Value = value;
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    public string Value { get; set; }
}
