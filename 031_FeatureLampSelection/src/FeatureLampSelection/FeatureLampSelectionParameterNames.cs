namespace FeatureLampSelection
{
    /// <summary>
    /// Keys of the view model's parameters.
    /// </summary>
    internal static class FeatureLampSelectionParameterNames
    {
        internal const string SelectableLamps = nameof(SelectableLamps);
        internal const string SelectedLampIndex = nameof(SelectedLampIndex);
    }
}
