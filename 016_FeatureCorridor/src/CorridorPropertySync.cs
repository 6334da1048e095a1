/*
 * Copies corridor device properties into a corridor view model: ApplyEnabledState validates the
 * model, takes the device's enabled flag when it has one, then hands off to ApplyFadeDelayState
 * for the fade delay settings.
 */
using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureCorridor;
using FeatureGenerics.ViewModel;

internal static class CorridorPropertySync
{
    internal static void ApplyEnabledState(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model != null)
        {
            // A non-null model of any other type throws InvalidCastException naming its FeatureId.
            if (!(model is CorridorViewModel corridorModel))
            {
                throw new InvalidCastException(string.Format(
                    FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
            }

            var corridorProperties = properties as IPropertiesCorridor;
            if (corridorProperties != null)
            {
                // A null CorridorEnabled leaves FeatureEnabled as it was.
                if (corridorProperties.CorridorEnabled != null)
                {
                    model.FeatureEnabled = corridorProperties.CorridorEnabled.Value;
                }
            }

            // Properties that are not IPropertiesCorridor arrive as null, so only HasFadeDelayTime
            // gets set.
            ApplyFadeDelayState(properties as IPropertiesCorridor, (CorridorViewModelData)corridorModel);
        }
        else
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }
    }

    private static void ApplyFadeDelayState(IPropertiesCorridor properties, CorridorViewModelData model)
    {
        // Set before the null check, so version 2 gives false and version 3 gives true even
        // without properties.
        model.HasFadeDelayTime = (model.FeatureVersion >= CorridorFeature.DataVersions.VERSION_3);
        if (properties != null)
        {
            if (properties.CorridorTimeFadeDelay != null)
            {
                model.FadeDelayTime.Value = properties.CorridorTimeFadeDelay.Value;
            }
        }
    }
}
