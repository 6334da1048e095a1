/*
 * Copies optional device capabilities onto an NtcOnLedSet view model. The public overload checks
 * the model type and hands the properties, cast to IPropertiesNtcOnLedSet, to the private
 * overload. Each nullable device value overwrites the model only when present. The resistor range
 * comes from the device when both bounds exist, otherwise from the constants.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor.NtcOnLedSet;
using System;

internal static class LedSetPropertyMapper
{
    #region Constants
    /// <summary>
    /// Fallback resistor bounds, used when the device supplies only one bound or neither.
    /// </summary>
    private const int MIN_RESISTOR_VALUE = 2500;
    private const int MAX_RESISTOR_VALUE = 50000;
    #endregion

    #region Generic methods
    /// <summary>
    /// A null model throws ArgumentException and a model of another type throws
    /// InvalidCastException. Properties not implementing the interface become null through as, and
    /// the model is left unchanged.
    /// </summary>
    internal static void ApplyToModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is NtcOnLedSetViewModelData vm))
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        ApplyToModel(properties as IPropertiesNtcOnLedSet, vm);
    }

    private static void ApplyToModel(IPropertiesNtcOnLedSet properties, NtcOnLedSetViewModelData model)
    {
        if (properties is null)
        {
            return;
        }

        // When a device value is null, the model keeps its existing setting.
        if (properties.ShutdownTemperatureMtpConfigurable != null)
        {
            model.HasTurnOffPoint.Value = (bool)properties.ShutdownTemperatureMtpConfigurable;
        }

        if (properties.DimStartStopDelta != null)
        {
            model.MinValueDistance.Value = (int)properties.DimStartStopDelta;
        }

        if (properties.ShowAocWarningOnNtcOnLedSetTab != null)
        {
            model.ShowAocWarning = (bool)properties.ShowAocWarningOnNtcOnLedSetTab;
        }

        // Both bounds are needed. Min is set before Max, then the values; start dim takes the
        // maximum and stop dim the minimum, so the fallback gives start 50000 and stop 2500.
        if (properties.LedSetMinResistorValue != null && properties.LedSetMaxResistorValue != null)
        {
            model.Schedule.RStartDim.Min = (int)properties.LedSetMinResistorValue;
            model.Schedule.RStartDim.Max = (int)properties.LedSetMaxResistorValue;
            model.Schedule.RStopDim.Min = (int)properties.LedSetMinResistorValue;
            model.Schedule.RStopDim.Max = (int)properties.LedSetMaxResistorValue;
            model.Schedule.RStartDim.Value = (int)properties.LedSetMaxResistorValue;
            model.Schedule.RStopDim.Value = (int)properties.LedSetMinResistorValue;
        }
        else
        {
            model.Schedule.RStartDim.Min = MIN_RESISTOR_VALUE;
            model.Schedule.RStartDim.Max = MAX_RESISTOR_VALUE;
            model.Schedule.RStopDim.Min = MIN_RESISTOR_VALUE;
            model.Schedule.RStopDim.Max = MAX_RESISTOR_VALUE;
            model.Schedule.RStartDim.Value = MAX_RESISTOR_VALUE;
            model.Schedule.RStopDim.Value = MIN_RESISTOR_VALUE;
        }
    }
    #endregion
}
