/*
 * Fills an ActiLume wired mode view model with device-specific defaults. The public method rejects
 * a null or wrong-typed model. The private overload looks the defaults up by node name and device
 * version, applies them to the model, then calls the factory again for the value kept in
 * DeviceRealDefaults.
 */
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

internal static class DefaultsApplier
{
    #region Static methods

    internal static void ApplyDefaults(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        if (model is null) throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        if (!(model is ActiLumeWiredModeViewModelData casted)) throw new InvalidCastException(@"model is not ActiLumeWiredModeViewModelData");
        ApplyDefaults(casted, networkNode);
    }

    private static void ApplyDefaults(ActiLumeWiredModeViewModelData model, NetworkNode networkNode)
    {
        // A node that is not a DeviceNode has no version, so the model is left unchanged without
        // an error.
        if (!(networkNode is DeviceNode deviceNode)) return;
        model.ApplyDeviceDefaults(FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredModeDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
        model.DeviceRealDefaults = FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredModeDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version);
    }


    #endregion Static methods
}
