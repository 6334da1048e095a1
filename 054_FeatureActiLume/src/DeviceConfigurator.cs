using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

/// <summary>
/// A class for applying device specific defaults to an ActiLume general view model.
/// </summary>
internal static class DeviceConfigurator
{
    /// <summary>
    /// Applies device specific defaults, stored in the networkNode files, for certain ActiLume model attributes
    /// </summary>
    /// <param name="properties">Properties of the device</param>
    /// <param name="model">Model to apply the values to</param>
    /// <param name="networkNode">Network node containing the default values</param>
    /// <exception cref="ArgumentException">Thrown when the model is null</exception>
    /// <exception cref="InvalidCastException">Thrown when the model is not an ActiLume general view model</exception>
    internal static void ApplyToDevice(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model is reported as ArgumentException, not ArgumentNullException, carrying the
        // shared validator message.
        _ = model ?? throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        // Any other feature model is rejected with InvalidCastException before defaults are looked
        // up.
        if (!(model is ActiLumeGeneralViewModelData activeLumeModel))
        {
            throw new InvalidCastException($"model must be of type {nameof(ActiLumeGeneralViewModelData)}");
        }

        ApplyToDevice(activeLumeModel, networkNode);
    }

    /// <summary>
    /// Applies device specific defaults, stored in the networkNode files, for certain ActiLume model attributes.
    /// </summary>
    /// <param name="model">Model to apply the values to</param>
    /// <param name="networkNode">Network node containing the default values</param>
    private static void ApplyToDevice(ActiLumeGeneralViewModelData model, NetworkNode networkNode)
    {
        // Only device nodes carry a version to select defaults. For any other node the model is
        // left unchanged, without error.
        if (!(networkNode is DeviceNode deviceNode))
        {
            return;
        }

        // Defaults are chosen by node name and device version. Every listed parameter is
        // overwritten with them.
        model.ApplyDeviceDefaults(ActiLumeGeneralDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
    }
}
