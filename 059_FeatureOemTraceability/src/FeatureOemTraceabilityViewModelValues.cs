using FeatureOemTraceability;

/// <summary>
/// Names the view model in the validators' messages.
/// </summary>
internal static class FeatureOemTraceabilityViewModelValues
{
    internal static string FeatureName => nameof(OemTraceabilityViewModelData);
}
