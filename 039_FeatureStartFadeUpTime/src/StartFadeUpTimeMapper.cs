/*
 * Copies device limits and the unit into the startup fade time view model, then resets its value
 * according to the unit. It rejects a null model or a model of the wrong type before any change is
 * made.
 */
using System;
using FeatureGenerics;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface.FeatureProperties;
using FeatureStartFadeUpTime;


internal static class StartFadeUpTimeMapper
{
    internal static void ApplyDeviceProperties(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model is reported as an ArgumentException. A non-null model of another type is
        // reported as an InvalidCastException.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        AdjustableStartupTimeViewModelData viewModel = model as AdjustableStartupTimeViewModelData;
        if (viewModel == null)
        {
            throw new InvalidCastException(String.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        // Devices without IPropertiesStartFadeUpTime arrive here as null.
        InitializeSpecificPropertiesFromDeviceProperties(properties as IPropertiesStartFadeUpTime, viewModel);
        // This runs after the limits and unit are applied, so the unit just read from the device
        // decides the value. For example, AstUnit 0 gives ConstantProvider.kz(4) and any other
        // value gives 0.
        viewModel.AstValue.Value = viewModel.AstUnit == 0 ? ConstantProvider.kz(4) : 0;
    }
    private static void InitializeSpecificPropertiesFromDeviceProperties(IPropertiesStartFadeUpTime properties, AdjustableStartupTimeViewModelData model)
    {
        // Set before the null check, so HasEnabled is false even when the device supplies no fade
        // time properties.
        model.HasEnabled = false;
        if (properties == null) { return; }
        // Each limit or unit is overwritten only when the device reports it. Otherwise the
        // constructor defaults stay.
        if (properties.MinimumAstValue != null) model.AstValue.Min = properties.MinimumAstValue.Value;
        if (properties.MaximumAstValue != null) model.AstValue.Max = properties.MaximumAstValue.Value;
        if (properties.AstUnit != null) model.AstUnit = properties.AstUnit.Value;
    }
}
