namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Unknown comes first, so it is the default value of the enum.
    /// </summary>
    public enum ParameterStatus
    {
        Unknown,
        Valid,
        Invalid
    }
}
