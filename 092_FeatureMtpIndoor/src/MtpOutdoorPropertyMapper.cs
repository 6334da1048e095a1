using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;
using FeatureMtpIndoor.Outdoor;

/// <summary>
/// Applies an instance of <see cref="IDeviceProperties"/>
/// to an instance of <see cref="MTPOutdoorViewModelData"/>.
/// </summary>
internal static class MtpOutdoorPropertyMapper
{
    /// <summary>
    /// Applies an instance of <see cref="IDeviceProperties"/>
    /// to an instance of <see cref="MTPOutdoorViewModelData"/>.
    /// </summary>
    /// <param name="properties">Device properties.</param>
    /// <param name="model">View model.</param>
    /// <exception cref="System.ArgumentException">
    /// Occurs when the 'model' parameter is null.
    /// </exception>
    /// <exception cref="System.InvalidCastException">
    /// Occurs when the data type of the 'model' parameter does not match
    /// the FeatureId in the view model.
    /// </exception>
    internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model gives ArgumentException, not ArgumentNullException.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var sendukConfiguration = model as MTPOutdoorViewModelData;

        if (sendukConfiguration == null)
        {
            throw new InvalidCastException(
                string.Format(
                    FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
        }

        // When the properties are not IPropertiesMtpOutdoor, the cast yields null and the model
        // stays unchanged.
        ApplyProperties(properties as IPropertiesMtpOutdoor, sendukConfiguration);
    }

    /// <summary>
    /// Applies an instance of <see cref="IPropertiesMtpOutdoor"/>
    /// to an instance of <see cref="MTPOutdoorViewModelData"/>.
    /// </summary>
    /// <param name="properties">Device properties.</param>
    /// <param name="model">View model.</param>
    static void ApplyProperties(IPropertiesMtpOutdoor properties, MTPOutdoorViewModelData model)
    {
        // Each setting is applied only when the device reported it; a null value keeps the model's
        // current value.
        if (properties != null)
        {
            if (properties.HasLedLightEngines != null)
            {
                // The model's extend flag takes the device's LED light engine value.
                model.HasMTPExtend = properties.HasLedLightEngines.Value;
            }

            if (properties.MtpEnabled != null)
            {
                model.FeatureEnabled = properties.MtpEnabled.Value;
            }
        }
    }
}
