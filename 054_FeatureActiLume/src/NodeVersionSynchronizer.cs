/*
 * Refreshes an ActiLume wired general view model with device defaults resolved from a network
 * node's name and version, after checking that the model is non-null and of that type.
 */
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

internal static class NodeVersionSynchronizer
{
    internal static void SyncDeviceVersion(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        if (model is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // A model of any other type throws here, whereas a node of the wrong kind below is skipped
        // silently.
        if (!(model is ActiLumeWiredGeneralViewModelData general))
        {
            throw new InvalidCastException("Could not cast View Model to ActiLumeWiredGeneralViewModelData");
        }

        UpdateDeviceVersion(general, networkNode);
    }

    private static void UpdateDeviceVersion(ActiLumeWiredGeneralViewModelData model, NetworkNode networkNode)
    {
        // Nodes that are not a DeviceNode leave the model unchanged.
        if (!(networkNode is DeviceNode networkCard))
        {
            return;
        }

        model.ApplyDeviceDefaults(WiredDefaultsResolver.ResolveWiredDefaults(networkNode.Name, networkCard.Version));
    }
}
