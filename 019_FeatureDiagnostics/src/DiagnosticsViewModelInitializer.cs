/*
 * Copies diagnostics limits from a device's property set into a diagnostics view model. The
 * internal overload checks the model, narrows both arguments to their diagnostics types and passes
 * them to the private overload, which copies the fields. A null model or a model of another type
 * throws, while properties without the diagnostics interface leave the model untouched.
 */
#region

using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDiagnostics;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

#endregion

/// <summary>
/// Fills the diagnostics view model with device properties
/// </summary>
internal static class DiagnosticsViewModelInitializer
{
    #region Private Static Methods

    internal static void PopulateViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else if (model is DiagnosticsViewModel diagnosticsViewModel)
        {
            // The as cast yields null when properties is null or does not implement
            // IPropertiesDiagnostics; the private overload then returns without writing anything.
            var p = properties as IPropertiesDiagnostics;
            // The static types of p and diagnosticsViewModel select the private overload, so this
            // call does not recurse into the internal one.
            PopulateViewModel(p, diagnosticsViewModel);
        }
        else
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
    }

    private static void PopulateViewModel(IPropertiesDiagnostics properties, DiagnosticsViewModel model)
    {
        if (properties == null)
        {
            // Returning early keeps any values already in the model rather than clearing them to
            // null.
            return;
        }


        model.MaximumNominalCurrent  = properties.DiagnosticsMaximumNominalCurrent;
        model.MaximumLedVoltage      = properties.MaxLedVoltage;
        model.DriverResistance       = properties.NtcResistance;
        model.DriverBeta             = properties.NtcBeta;
        model.DiagnosticsBinSetNumber = properties.DiagnosticsBinSetNumber;

        model.MainsStartingVoltage        = properties.MainsStartingVoltage;
        model.MainsNominalLowVoltage      = properties.MainsNominalLowVoltage;
        model.MainsNominalHighVoltage     = properties.MainsNominalHighVoltage;
        model.MainsPerformanceLowVoltage  = properties.MainsPerformanceLowVoltage;
        model.MainsPerformanceHighVoltage = properties.MainsPerformanceHighVoltage;
    }

    #endregion Private Static Methods
}
