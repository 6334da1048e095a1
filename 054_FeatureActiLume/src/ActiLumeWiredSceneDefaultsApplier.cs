using NetworkLayout;
using System;
using FeatureActiLume.ViewModel;

/// <summary>
/// Picks scene defaults for a device by platform name and firmware version and pushes them into the
/// scene view model.
/// </summary>
internal static class ActiLumeWiredSceneDefaultsApplier
{
    /// <summary>
    /// Applies the device-specific defaults to the <see cref="ActiLumeWiredSceneViewModelData"/>.
    /// </summary>
    /// <param name="properties">
    /// The target device properties.
    /// </param>
    /// <param name="model">
    /// The view-model to apply the defaults to.
    /// </param>
    /// <param name="networkNode">
    /// The node, which contains the target device.
    /// </param>
    internal static void ApplyDefaults(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model is reported as an ArgumentException so callers get the validator's
        // null-model message.
        if (model is null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is ActiLumeWiredSceneViewModelData specificViewModel))
        {
            throw new InvalidCastException("Cannot cast model in ValidateActiLumeWiredSceneGreenscreen to ActiLumeWiredSceneViewModelData");
        }

        ApplyDefaults(specificViewModel, networkNode);
    }
    private static void ApplyDefaults(ActiLumeWiredSceneViewModelData model, NetworkNode networkNode)
    {
        // Only device nodes carry a firmware version; for any other node the model keeps its
        // current defaults.
        if (!(networkNode is DeviceNode deviceNode))
        {
            return;
        }

        string platformName = networkNode.Name;
        string firmwareVersion = deviceNode.Version;
        FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.IActiLumeWiredSceneDeviceSpecificDefaults specificDefaults =
            FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredSceneDefaultsFactory.GetDefaults(platformName, firmwareVersion);
        model.SetDefaults(specificDefaults);
    }
}
