/*
 * Copies dipswitch values from a device's properties into a dipswitch view model, then rebuilds
 * the model's schedule as one scene. InitializeFromDevice checks and casts the generic model, then
 * hands the properties on, cast to IPropertiesDipswitch, to the private worker. The worker
 * overwrites only the model fields the device supplies. It then clears the schedule and adds a
 * single DipswitchScene built from the model's final values.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDipswitch;
using FeatureGenerics.ViewModel;
using System;

/// <summary>
/// Resonsible for configuring the Dipswitch view model with values from device properties
/// </summary>
static class DipswitchInitializer
{
    /// <summary>
    /// A null model raises ArgumentException, and a model that is not DipswitchViewModelData raises
    /// InvalidCastException naming its FeatureId. Properties that do not implement
    /// IPropertiesDipswitch arrive at the worker as null and are not treated as an error.
    /// </summary>
    internal static void InitializeFromDevice(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DipswitchViewModelData viewModel = model as DipswitchViewModelData;

        if( viewModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        InitializeDipswitchFeatureViewModel(properties as IPropertiesDipswitch, viewModel);
    }

    private static void InitializeDipswitchFeatureViewModel(IPropertiesDipswitch properties, DipswitchViewModelData model)
    {
        // With null properties the model keeps its existing values, but the schedule below is
        // still rebuilt from them.
        if (properties != null)
        {
            if (properties.NrOfProgDipswitchSettings.HasValue)
            {
                model.NrOfProgDipswitchSettings = properties.NrOfProgDipswitchSettings.Value;
            }

            if (properties.AocMinCurrent.HasValue)
            {
                model.AocMinCurrent = properties.AocMinCurrent.Value;
            }
            if (properties.AocMaxCurrent.HasValue)
            {
                model.AocMaxCurrent = properties.AocMaxCurrent.Value;
            }

            //Setting default current values 
            model.DefaultCurrentSetting0 = (properties.DefaultCurrentSetting0 == null) ? properties.AocMinCurrent.Value : properties.DefaultCurrentSetting0.Value;
            // Setting 0 falls back to the minimum current and settings 1 to 7 to the maximum. So
            // AocMinCurrent or AocMaxCurrent must have a value whenever a matching default is
            // absent, or Nullable.Value throws InvalidOperationException.
            model.DefaultCurrentSetting1 = (properties.DefaultCurrentSetting1 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting1.Value;

            model.DefaultCurrentSetting2 = (properties.DefaultCurrentSetting2 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting2.Value;
            model.DefaultCurrentSetting3 = (properties.DefaultCurrentSetting3 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting3.Value;

            model.DefaultCurrentSetting4 = (properties.DefaultCurrentSetting4 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting4.Value;
            model.DefaultCurrentSetting5 = (properties.DefaultCurrentSetting5 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting5.Value;

            model.DefaultCurrentSetting6 = (properties.DefaultCurrentSetting6 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting6.Value;
            model.DefaultCurrentSetting7 = (properties.DefaultCurrentSetting7 == null) ? properties.AocMaxCurrent.Value : properties.DefaultCurrentSetting7.Value;
        }

        // Clearing first keeps the schedule at exactly one scene, so a repeated call replaces the
        // scene rather than appending a second one.
        model.Schedule.Parameters.Clear();

        DipswitchScene parameters = new DipswitchScene(model.AocMinCurrent, model.AocMaxCurrent, model.DefaultCurrentSetting0, model.DefaultCurrentSetting1, model.DefaultCurrentSetting2, model.DefaultCurrentSetting3, model.DefaultCurrentSetting4, model.DefaultCurrentSetting5, model.DefaultCurrentSetting6, model.DefaultCurrentSetting7);
        model.Schedule.Parameters.Add(parameters);
    }
}
