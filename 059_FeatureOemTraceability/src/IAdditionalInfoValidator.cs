using FeatureOemTraceability;

/// <summary>
/// Marks the parameters of a model that break the rules of one content format.
/// </summary>
internal interface IAdditionalInfoValidator
{
    void ValidateModel(OemTraceabilityViewModelData model);
}
