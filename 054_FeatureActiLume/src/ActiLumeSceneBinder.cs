/*
 * Checks that a feature view model is ActiLume scene data and throws otherwise. When the network
 * node is a device node, it applies device defaults looked up by the node's name and version; any
 * other node kind leaves the model unchanged.
 */
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

internal static class ActiLumeSceneBinder
{
    internal static void FeatureWiredValidation(IDeviceProperties properties, FeatureViewModel model,
        NetworkNode networkNode)
    {
        // A null model is rejected before the type check, so it raises ArgumentException rather
        // than InvalidCastException.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is ActiLumeSceneViewModelData viewModel))
        {
            throw new InvalidCastException(nameof(viewModel));
        }

        ValidateFeatureWired(viewModel, networkNode);
    }

    private static void ValidateFeatureWired(ActiLumeSceneViewModelData model, NetworkNode networkNode)
    {
        if(!(networkNode is DeviceNode deviceNode))
        {
            return;
        }

        model.ApplyDeviceDefaults(ActiLumeSceneDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
    }
}
