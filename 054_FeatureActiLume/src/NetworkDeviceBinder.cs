using System;

using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

using DeviceLayerInterface;
using NetworkLayout;

internal static class NetworkDeviceBinder
{
    /// <summary>
    /// A null model throws ArgumentException; a model of another type throws InvalidCastException.
    /// </summary>
    internal static void ApplyToModel(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var data = model as ActiLumeWirelessGeneralViewModelData;
        if (data == null)
        {
            throw new InvalidCastException(Strings.NotCorrectModelType);
        }

        ApplyDeviceDefaults(data, networkNode);
    }

    private static void ApplyDeviceDefaults(ActiLumeWirelessGeneralViewModelData model, NetworkNode networkNode)
    {
        // Only device nodes carry a firmware version, so any other node leaves the model
        // unchanged.
        if (!(networkNode is DeviceNode deviceNode))
        {
            return;
        }
        // Defaults are chosen by the node's name together with its firmware version.
        IActiLumeWirelessGeneralDeviceSpecificDefaults deviceSpecificDefaults = DeviceDefaultsFactory.CreateForFirmware(networkNode.Name, deviceNode.Version);

        model.ApplyDeviceDefaults(deviceSpecificDefaults);
    }
}
