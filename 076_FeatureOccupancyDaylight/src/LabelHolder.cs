/// <summary>
/// Wraps one settable label string, which the constructor sets.
/// </summary>
internal class LabelHolder {
    public string Label { get; set; }
    public LabelHolder(string label) {
        Label = label;
    }
}
