using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel
{
    /// <summary>
    /// Initializes the minimum dim level view model from the device properties. The device reports
    /// no limits for this feature, so only the model is checked.
    /// </summary>
    internal static class MinDimLevelViewModelInitializer
    {
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            if (!(model is MinDimLevelViewModelData))
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }
        }
    }
}
