/*
 * Checks and corrects the driver temperature protection view model's StartDim, StopDim and
 * Shutdown parameters. ValidateViewModel only marks out-of-range or conflicting parameters with an
 * Error status and a message, and leaves their values as they are. ApplyViewModelRules first flags
 * parameters whose device-reported Max is below fixed minimums. If the model is still valid, it
 * then clamps Shutdown, clamps StopDim and moves it to keep its margin, and finally lowers
 * StartDim to keep the dim distance. This order matters: StopDim is moved against the
 * already-clamped Shutdown, and StartDim is moved against the final StopDim.
 */
using System;
using System.Configuration;
using FeatureDriverTemperatureProtection;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using static Utility.FeatureSet;

/// <summary>
/// DriverTemperatureProtection feature viewmodel validation code
/// </summary>
internal static class ViewModelValidator
{
    /// <summary>
    /// A device whose ShutDown.Max is below this, for example 6, gets its Shutdown parameter
    /// flagged as an error in ApplyViewModelRules.
    /// </summary>
    private const int DEVICE_MINIMUM_SHUTDOWN_MAX_VALUE = 7;
    /// <summary>
    /// A device whose StopDim.Max is below this, for example 4, gets its StopDim parameter flagged
    /// as an error.
    /// </summary>
    private const int DEVICE_MINIMUM_STOPDIM_MAX_VALUE = 5;
    /// <summary>
    /// StartDim is flagged only when its Max equals this zero value, not when it is below it.
    /// </summary>
    private const int DEVICE_MINIMUM_STARTDIM_MAX_VALUE = 0;

    /// <summary>
    /// Validates the StopDim and Shutdown parameters of a valid ViewModel.
    /// </summary>
    /// <param name="viewModel">The ViewModel of the feature.</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Any view model of another type becomes null here and is rejected with the same exception
        // type as a null argument.
        var driverTemperatureProtectionViewModel = viewModel as DriverTemperatureProtectionViewModelData;
        if (driverTemperatureProtectionViewModel == null)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Validator_IncorrectModelProvided,
                LookupStrings.mj(21571)));
        }

        // Both checks run only while the model reports itself valid, and Shutdown is checked after
        // StopDim.
        if (driverTemperatureProtectionViewModel.IsValid)
        {
            StopDimParameterValidation(driverTemperatureProtectionViewModel);
            ShutdownParameterValidation(driverTemperatureProtectionViewModel);
        }
    }

    /// <summary>
    /// Checks the device limits of the parameters and, while the ViewModel is valid,
    /// corrects the parameter values.
    /// </summary>
    /// <param name="viewModel">The ViewModel of the feature.</param>
    internal static void ApplyViewModelRules(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var concreteViewModel = viewModel as DriverTemperatureProtectionViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Validator_IncorrectModelProvided,
                LookupStrings.mj(21556)));
        }

        if (concreteViewModel.IsValid)
        {
            // Device limits are checked only for parameters the model has, except StartDim, which
            // is checked unconditionally below.
            if (concreteViewModel.HasShutdown)
            {
                if (concreteViewModel.ShutDown.Max < DEVICE_MINIMUM_SHUTDOWN_MAX_VALUE)
                {
                    concreteViewModel.ShutDown.Status = ParameterStatus.Error;
                    concreteViewModel.ShutDown.StatusMessage = string.Format(
                        Strings.LocalizedString04,
                        Strings.LocalizedString06);
                }
            }

            if (concreteViewModel.HasStopDim)
            {
                if (concreteViewModel.StopDim.Max < DEVICE_MINIMUM_STOPDIM_MAX_VALUE)
                {
                    concreteViewModel.StopDim.Status = ParameterStatus.Error;
                    concreteViewModel.StopDim.StatusMessage = string.Format(
                        Strings.LocalizedString04,
                        Strings.LocalizedString05);
                }
            }

            if (concreteViewModel.StartDim.Max == DEVICE_MINIMUM_STARTDIM_MAX_VALUE)
            {
                concreteViewModel.StartDim.Status = ParameterStatus.Error;
                concreteViewModel.StartDim.StatusMessage = string.Format(
                    Strings.LocalizedString04,
                    Strings.LocalizedString07);
            }
        }

        // IsValid is read again, so the corrections run only if it still holds after the
        // device-limit checks above.
        if (concreteViewModel.IsValid)
        {
            DriverTemperatureProtectionOverride(concreteViewModel);
            StopDimOverride(concreteViewModel);
            ValidateParameters(concreteViewModel);
        }
    }

    /// <summary>
    /// Validates the StopDim parameter against its maximum value
    /// and the StartDim parameter against the dim distance
    /// </summary>
    private static void StopDimParameterValidation(
        DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        if (concreteViewModel.HasStopDim)
        {
            // A StopDim equal to its disabled value means the parameter is off, and returning here
            // also skips the StartDim distance check.
            if (concreteViewModel.StopDim.Value.Equals(concreteViewModel.StopDimDisabledValue))
            {
                return;
            }

            if (concreteViewModel.StopDim.Value > concreteViewModel.StopDimMaxValue)
            {
                concreteViewModel.StopDim.Status = ParameterStatus.Error;
                concreteViewModel.StopDim.StatusMessage = string.Format(
                    Strings.LocalizedString04,
                    Strings.LocalizedString05);
            }

            // For example, StartDim 60 with DimDistance 10 and StopDim 65 gives 70 > 65, so
            // StartDim is flagged and the message shows the distance 10.
            if (concreteViewModel.StartDim.Value + concreteViewModel.DimDistance > concreteViewModel.StopDim.Value)
            {
                concreteViewModel.StartDim.Status = ParameterStatus.Error;
                concreteViewModel.StartDim.StatusMessage = string.Format(
                    Strings.LocalizedString02,
                    concreteViewModel.DimDistance);
            }
        }
    }

    /// <summary>
    /// Validates the Shutdown parameter against its maximum value
    /// and the StopDim parameter against the minimum margin to the Shutdown
    /// </summary>
    private static void ShutdownParameterValidation(
        DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        if (concreteViewModel.HasShutdown)
        {
            // A disabled Shutdown skips both the maximum check and the StopDim margin check.
            if (concreteViewModel.ShutDown.Value.Equals(concreteViewModel.ShutDownDisabledValue))
            {
                return;
            }

            if (concreteViewModel.ShutDown.Value > concreteViewModel.ShutDownMaxValue)
            {
                concreteViewModel.ShutDown.Status = ParameterStatus.Error;
                concreteViewModel.ShutDown.StatusMessage = string.Format(
                    Strings.LocalizedString04,
                    Strings.LocalizedString06);
            }

            // The margin check is skipped whenever ExchangeTags holds the DtlLock feature id.
            // Otherwise, for example, StopDim 80 with margin 5 and Shutdown 83 gives 85 > 83, and
            // StopDim is flagged.
            if (!FeatureViewModel.ExchangeTags.ContainsKey(DtlLock.FeatureId) &&
                concreteViewModel.StopDim.Value + concreteViewModel.StopDimShutdownMinimumMargin
                    > concreteViewModel.ShutDown.Value)
            {
                concreteViewModel.StopDim.Status = ParameterStatus.Error;
                concreteViewModel.StopDim.StatusMessage = string.Format(
                    Strings.LocalizedString03,
                    concreteViewModel.StopDimShutdownMinimumMargin);
            }
        }
    }

    /// <summary>
    /// Limits the Shutdown parameter to its maximum value
    /// </summary>
    /// <param name="tempModel">The ViewModel of the feature.</param>
    private static void DriverTemperatureProtectionOverride(DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasShutdown)
        {
            if (tempModel.ShutDown.Value.Equals(tempModel.ShutDownDisabledValue))
            {
                return;
            }

            // Clamping sets Status back to Editable and clears the message, replacing any error
            // set earlier on this parameter.
            if (tempModel.ShutDown.Value > tempModel.ShutDownMaxValue)
            {
                tempModel.ShutDown.Value = tempModel.ShutDownMaxValue;
                tempModel.ShutDown.Status = ParameterStatus.Editable;
                tempModel.ShutDown.StatusMessage = string.Empty;
            }
        }
    }

    /// <summary>
    /// Limits the StopDim parameter to its maximum value and moves it
    /// to keep the minimum margin to the Shutdown parameter
    /// </summary>
    private static void StopDimOverride(DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        if (concreteViewModel.HasStopDim
            && !concreteViewModel.StopDim.Value.Equals(concreteViewModel.StopDimDisabledValue))
        {
            // StopDim is clamped to StopDimMaxValue only when it is present and not disabled.
            byte stopDim = concreteViewModel.StopDim.Value;
            byte maximumStopDim = concreteViewModel.StopDimMaxValue;

            if (stopDim > maximumStopDim)
            {
                concreteViewModel.StopDim.Value = maximumStopDim;
                concreteViewModel.StopDim.Status = ParameterStatus.Editable;
                concreteViewModel.StopDim.StatusMessage = string.Empty;
            }
        }

        // This margin correction also requires an enabled Shutdown of at least the margin, so the
        // subtraction below cannot go negative before Convert.ToByte.
        if (!FeatureViewModel.ExchangeTags.ContainsKey(DtlLock.FeatureId) &&
                concreteViewModel.HasStopDim &&
                !concreteViewModel.ShutDown.Value.Equals(concreteViewModel.ShutDownDisabledValue) &&
                concreteViewModel.StopDim.Value + concreteViewModel.StopDimShutdownMinimumMargin
                    > concreteViewModel.ShutDown.Value &&
                concreteViewModel.ShutDown.Value >= concreteViewModel.StopDimShutdownMinimumMargin)
        {
            // When StopDim equals Shutdown, or when the configured app setting matches the lookup
            // value, StopDim keeps its value and only its status is reset below.
            if (concreteViewModel.StopDim.Value == concreteViewModel.ShutDown.Value)
            {
                concreteViewModel.StopDim.Value = Convert.ToByte(concreteViewModel.ShutDown.Value);
            }
            else if (ConfigurationManager.AppSettings[LookupStrings.mj(21533)].ToString().ToLower() == LookupStrings.mj(21730))
            {
                concreteViewModel.StopDim.Value = Convert.ToByte(concreteViewModel.StopDim.Value);
            }
            else
            {
                // For example, Shutdown 83 with margin 5 moves StopDim from 80 down to 78.
                concreteViewModel.StopDim.Value = Convert.ToByte(
                    concreteViewModel.ShutDown.Value - concreteViewModel.StopDimShutdownMinimumMargin);
            }

            // Status is reset in every branch, clearing the margin error that
            // ShutdownParameterValidation would set.
            concreteViewModel.StopDim.Status = ParameterStatus.Editable;
            concreteViewModel.StopDim.StatusMessage = string.Empty;
        }
    }

    /// <summary>
    /// Cross validation rules
    /// </summary>
    private static void ValidateParameters(DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        // The StopDim and Shutdown values are read before any changes, so the equality test uses
        // values after the override steps.
        byte knobBackup = concreteViewModel.StopDim.Value;
        byte shutdownBackup = concreteViewModel.ShutDown.Value;

        // When StopDim equals Shutdown, any StopDim error is cleared and it becomes Editable,
        // while its value stays the same.
        if (knobBackup == shutdownBackup)
        {
            concreteViewModel.StopDim.Value = Convert.ToByte(concreteViewModel.StopDim.Value);
            concreteViewModel.StopDim.Status = ParameterStatus.Editable;
            concreteViewModel.StopDim.StatusMessage = string.Empty;
        }

        if (concreteViewModel.HasStopDim
            && concreteViewModel.StartDim.Value + concreteViewModel.DimDistance > concreteViewModel.StopDim.Value)
        {
            // The difference is the amount StartDim must drop. For example, StartDim 60 with
            // distance 10 and StopDim 65 gives 5, so StartDim becomes 55.
            int difference = concreteViewModel.StartDim.Value + concreteViewModel.DimDistance - concreteViewModel.StopDim.Value;

            // StartDim is moved only when the result stays at zero or above. Otherwise its value
            // and any earlier error status are left unchanged.
            if (concreteViewModel.StartDim.Value >= difference)
            {
                concreteViewModel.StartDim.Value = Convert.ToByte(concreteViewModel.StartDim.Value - difference);
                concreteViewModel.StartDim.Status = ParameterStatus.Editable;
                concreteViewModel.StartDim.StatusMessage = string.Empty;
            }
        }
    }
}
