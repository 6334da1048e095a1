using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureLumiStep
{
    /// <summary>
    /// Takes the device properties over into a LumiStep view model.
    /// </summary>
    internal static class LumiStepPropertiesApplier
    {
        /// <summary>
        /// Throws ArgumentException on a null model and InvalidCastException on a model of another
        /// type. A device reports no LumiStep properties (IPropertiesLumiStep has none), so nothing
        /// is copied.
        /// </summary>
        internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            if (!(viewModel is LumiStepViewModelData))
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, viewModel.FeatureId));
            }
        }
    }
}
