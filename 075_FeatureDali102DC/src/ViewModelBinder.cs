using DeviceLayerInterface.FeatureProperties;
using FeatureDali102DC;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

/// <summary>
/// The model initializer for the DALI-1/2 DC feature
/// </summary>
internal static class ViewModelBinder
{
    /// <summary>
    /// Resets the view model with properties read from a device layer
    /// </summary>
    /// <param name="properties">The device properties</param>
    /// <param name="model">The view model</param>
    /// <exception cref="ArgumentException">Thrown if the view model is <see langword="null"/></exception>
    /// <exception cref="InvalidCastException">Thrown if the view model is the wrong type</exception>
    internal static void ApplyViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model is reported as ArgumentException, not ArgumentNullException, so callers
        // catching the latter will miss it.
        if (model is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is Dali102DCViewModelData viewModel))
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // When the properties do not implement IPropertiesDali102, the cast yields null and the
        // view model is left unchanged without error.
        InitializeFromProperties(properties as IPropertiesDali102, viewModel);
    }

    /// <summary>
    /// Initializes the specified view model with the specified properties.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The view model.</param>
    private static void InitializeFromProperties(IPropertiesDali102 properties, Dali102DCViewModelData model)
    {
        if (properties is null)
        {
            return;
        }

        if (properties.MinimumDimLevel.HasValue)
        {
            // The lower bound of MinLevel is the arc power conversion of the dim level, while its
            // value is the raw dim level cast to byte, so the two can differ; both casts truncate
            // to the low eight bits.
            model.MinLevel.Min = (byte)Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
            // Each level pair is tied together: the minimum may not rise above the current
            // maximum, and the maximum may not fall below the current minimum.
            model.MinLevel.Max = model.MaxLevel.Value;
            model.MinLevel.Value = (byte)properties.MinimumDimLevel.Value;
            model.MaxLevel.Min = model.MinLevel.Value;

            model.MinLevel_2.Min = (byte)Dali.LightLevelToArcPower(properties.MinimumDimLevel.Value);
            model.MinLevel_2.Max = model.MaxLevel_2.Value;
            model.MinLevel_2.Value = (byte)properties.MinimumDimLevel.Value;
            model.MaxLevel_2.Min = model.MinLevel_2.Value;
        }
        else
        {
            // Without a dim level only the cross limits are refreshed, leaving the existing Min of
            // MinLevel and MinLevel_2 as they were.
            model.MinLevel.Max = model.MaxLevel.Value;
            model.MaxLevel.Min = model.MinLevel.Value;
            model.MinLevel_2.Max = model.MaxLevel_2.Value;
            model.MaxLevel_2.Min = model.MinLevel_2.Value;
        }
    }
}
