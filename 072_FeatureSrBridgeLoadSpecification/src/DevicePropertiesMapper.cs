/*
 * Copies load specification values reported by a device onto the feature's view model. The public
 * overload rejects a null model or one of another view model type, then hands the properties, cast
 * to the feature-specific interface, to the private overload. That overload returns without change
 * when the cast fails, and copies each value only when it is present, so absent values keep the
 * model's existing settings.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using System;
using FeatureSrBridgeLoadSpecification;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class DevicePropertiesMapper
{
    /// <summary>
    /// Use the DeviceProperties of the network node to validate the view model
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="model">The view model to validate</param>
    internal static void MapProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var featureModel = model as SrBridgeLoadSpecificationViewModel;

        if (featureModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // A properties object of another type becomes null here and is silently skipped.
        MapProperties(properties as IPropertiesSrBridgeLoadSpecification, featureModel);
    }

    private static void MapProperties(IPropertiesSrBridgeLoadSpecification properties, SrBridgeLoadSpecificationViewModelData model)
    {
        if (properties == null)
        {
            return;
        }

        var powerLimit = properties.SrbMaxPowerLimit;

        if (powerLimit != null)
        {
            // Only the parameter's maximum is set; its current value is untouched.
            model.PowerLimit.Max = powerLimit.Value;
        }

        var srbEnabledFeatures = properties.SrbEnabledFeatures;

        if (srbEnabledFeatures != null)
        {
            model.LFITEnabled = srbEnabledFeatures.Value;
        }

        var hasEnabled = properties.SrbHasEnabled;
        
        if (hasEnabled != null)
        {
            model.FeatureEnabled = hasEnabled.Value;
        }
        
        var minLampDetectionDimLevelEnabled = properties.MinLampDetectionDimLevelEnabled;

        if (minLampDetectionDimLevelEnabled != null)
        {
            model.MinimumLampDetectionDimLevelEnabled = minLampDetectionDimLevelEnabled.Value;
        }
    }
}
