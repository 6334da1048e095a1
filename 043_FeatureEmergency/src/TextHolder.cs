using FeatureGenerics.ViewModel;

/// <summary>
/// Mutable wrapper around a single string value.
/// </summary>
internal class TextHolder
{
    private string eb;

    public string Text
    {
        get { return eb; }
        set { eb = value; }
    }

    public TextHolder(string text)
    {
        this.eb = text;
    }
}
