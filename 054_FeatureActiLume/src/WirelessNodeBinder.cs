/*
 * Fills an ActiLume wireless-mode view model from a network node: ApplyFromProperties checks the
 * model, then ViewModelFromNetwork resolves defaults from the node's name and version and applies
 * them.
 */
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

internal static class WirelessNodeBinder
{
    internal static void ApplyFromProperties(IDeviceProperties properties,
        FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model fails here, before the type test.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if ((model is ActiLumeWirelessModeViewModelData viewModelData))
        {
            ViewModelFromNetwork(viewModelData, networkNode);
        }
        else
        {
            throw new InvalidCastException(ResourceStrings.GetString(25068));
        }
    }

    private static void ViewModelFromNetwork(ActiLumeWirelessModeViewModelData model,
        NetworkNode networkNode)
    {
        // Only a DeviceNode carries a version; any other node leaves the model unchanged.
        if (!(networkNode is DeviceNode node))
        {
            return;
        }

        model.ApplyDeviceDefaults(WirelessModeDefaultsResolver.ResolveWirelessDefaults(networkNode.Name, node.Version));
    }
}
