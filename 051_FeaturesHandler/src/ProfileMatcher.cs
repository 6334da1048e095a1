using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the settings read from a device into the view model that shows them.
/// </summary>
internal static class ProfileMatcher
{
    /// <summary>
    /// Copies the read model into the shown model, then tells whether the shown model now holds
    /// the read enabled state and configuration.
    /// </summary>
    internal static bool IsModelEqualForConfigurationAndEnabled(ApplicationProfile profile, FeatureViewModel readModel, FeatureViewModel model)
    {
        model.Copy(readModel);
        return model.EqualsViewModelFromDevice(readModel, true, true);
    }
}
