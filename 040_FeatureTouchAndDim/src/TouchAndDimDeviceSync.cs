using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;
using FeatureTouchAndDim;

/// <summary>
/// Validates a TouchAndDim device against a ViewModelData 
/// </summary>
internal static class TouchAndDimDeviceSync
{
    /// <summary>
    /// Validates a device using its properties and TouchAndDimViewModelData model.
    /// </summary>
    /// <param name="properties">The IDeviceProperties interface</param>
    /// <param name="model">A TouchAndDimViewModelData object.</param>
    /// <exception cref="InvalidCastException">Throws if the FeatureViewModel object is not the expected TouchAndDimViewModelData.</exception>
    /// <exception cref="ArgumentException">Throws if a null FeatureViewModel object is passed.</exception>
    internal static void Apply(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel model)
    {
        if (null == model)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        if (!(model is TouchAndDimViewModelData touchAndDimModel))
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        ValidateDeviceAgainstViewModel(properties, touchAndDimModel);
    }

    /// <summary>
    /// Validates a device using its properties and TouchAndDimViewModelData model.
    /// </summary>
    /// <param name="properties">The IDeviceProperties interface</param>
    /// <param name="model">A TouchAndDimViewModelData object.</param>
    private static void ValidateDeviceAgainstViewModel(DeviceLayerInterface.IDeviceProperties properties, TouchAndDimViewModelData model)
    {
        if (model.FeatureVersion >= 2)
            model.HasIgnoreToggleLimits = true;

        if (model.FeatureVersion < 3)
            model.HasEnabled = false;

        if (properties == null || model.FeatureVersion <= 3)
            return;

        IPropertiesTouchAndDim touchAndDim = (IPropertiesTouchAndDim)properties;
        if (touchAndDim.TouchDimEnabled != null)
        {
            model.FeatureEnabled = touchAndDim.TouchDimEnabled.Value;
        }

        ValidateDeviceAgainstViewModel(properties as IPropertiesTunableWhite, model);
    }

    /// <summary>
    /// Validates a device using its properties and TouchAndDimViewModelData model.
    /// </summary>
    /// <param name="properties">The IPropertiesTunableWhite interface</param>
    /// <param name="viewModel">A TouchAndDimViewModelData object.</param>
    private static void ValidateDeviceAgainstViewModel(IPropertiesTunableWhite properties, TouchAndDimViewModelData viewModel)
    {
        if (properties.TouchDimTWEnabled != null)
        {
            viewModel.HasTWEnabled = true;
            viewModel.TouchAndDimTWEnabled.Value = properties.TouchDimTWEnabled.Value;
        }
        else
        {
            // If this device doesn't have the setting, it is effectively disabled (and read-only)
            viewModel.HasTWEnabled = false;
            viewModel.TouchAndDimTWEnabled.Value = false;
        }

        // If we have a Power On CCT value, set it.
        if (properties.PowerOnTc != null)
        {
            viewModel.PowerOnCCT.Value = (int)properties.PowerOnTc.Value;
        }
    }
}
