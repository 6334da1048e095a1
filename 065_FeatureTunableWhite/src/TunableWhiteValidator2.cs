/*
 * Checks a tunable white view model's colour temperature and white point settings, and marks each
 * failing parameter with ParameterStatus.Error and a formatted, localized message.
 * ValidateViewModel rejects null or non-TunableWhiteViewModelData input with ArgumentException. It
 * then runs three private passes in a fixed order: physical Tc and xy limits, the light output
 * option, and the configured Tc range with its power-on and system-failure values. The passes
 * write to separate parameters, so their order does not change the result. Statuses are only ever
 * set to Error here, never back to another state.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using System;

/// <summary>
/// This class performs additional validation for the values in the associated view model alongside
/// a validator file.
/// </summary>
internal static class TunableWhiteValidator2
{
    #region Private methods

    /// <summary>
    /// Validates the physical Tc and xy parameters of the view model
    /// </summary>
    /// <param name="viewModel">View Model being validated against</param>
    private static void ValidateViewModel_v100(TunableWhiteViewModelData viewModel)
    {
        // Validate Tc Physical values
        if (viewModel.TcPhysicalCoolest.Value < viewModel.TcPhysicalWarmest.Value)
        {
            // When coolest is below warmest, both ends of the physical range get the same message.
            // In Tc mode the limit checks below may replace either message with a more specific
            // one. For example, warmest 2000 and coolest 1900 without flex leaves warmest showing
            // the 2116 minimum message, while coolest keeps this one.
            viewModel.TcPhysicalWarmest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalCoolest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
            viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
        }

        // Only the Tc configuration method checks the physical values against Tc limits; any other
        // method value skips this block.
        if (viewModel.ConfigurationMethod.Value == TunableWhiteDefaults.CONFIGURATION_BY_TC)
        {
            // Flex tuning widens the allowed range from 2116–7042 to 1625–9999. A warmest of 1800
            // passes with flex enabled but fails without it. Any FlexTuneProperties value other
            // than Enable uses the narrower limits.
            if (viewModel.FlexTuneProperties.Value == (uint)FlexTunableProperty.Enable)
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.EXTEND_MIN_TC_VALUE)
                {
                    // The message is formatted with the limit that was crossed, not with the
                    // entered value.
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24, TunableWhiteDefaults.EXTEND_MIN_TC_VALUE);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.EXTEND_MAX_TC_VALUE)
                {
                    viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23, TunableWhiteDefaults.EXTEND_MAX_TC_VALUE);
                    viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
                }
            }

            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.MIN_TC_VALUE)
                {
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24, TunableWhiteDefaults.MIN_TC_VALUE);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.MAX_TC_VALUE)
                {
                    viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23, TunableWhiteDefaults.MAX_TC_VALUE);
                    viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
                }
            }
        }

        // Validate White_xy values
        if (viewModel.ConfigurationMethod.Value == TunableWhiteDefaults.CONFIGURATION_BY_XY)
        {
            // In the xy configuration method, a lower-bound failure is reported on both WarmX and
            // WarmY. The bound is 1500 when flex tuning is enabled and 1000 otherwise.
            if (viewModel.FlexTuneProperties.Value == (uint)FlexTunableProperty.Enable)
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.EXTEND_MIN_XY_VALUE)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.EXTEND_MIN_XY_VALUE);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.EXTEND_MIN_XY_VALUE);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }
            }

            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.MIN_XY_VALUE)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.MIN_XY_VALUE);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.MIN_XY_VALUE);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }
            }

            // The upper bound is chosen by a separate flex test and reported on both CoolX and
            // CoolY. The bound is 9999 under flex and 10000 otherwise.
            if (viewModel.FlexTuneProperties.Value == (uint)FlexTunableProperty.Enable)
            {
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.EXTEND_MAX_XY_VALUE)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.EXTEND_MAX_XY_VALUE);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.EXTEND_MAX_XY_VALUE);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                }
            }

            else
            {
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.MAX_XY_VALUE)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.MAX_XY_VALUE);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.MAX_XY_VALUE);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                }
            }
        }
    }

    /// <summary>
    /// Validates the light output over Tc setting against the supported options
    /// </summary>
    /// <param name="viewModel">View Model being validated against</param>
    private static void ValidateLightOutputOverTc(TunableWhiteViewModelData viewModel) 
    {
        // The check is delegated to Utility.Calculation.IsBitSet, passing the selected option
        // value and CctLightOutputControlOptions. When that returns false, the chosen light output
        // mode is flagged.
        if(!(Utility.Calculation.IsBitSet((int)viewModel.LightOutputOverTc.Value, viewModel.CctLightOutputControlOptions))) 
        {
            viewModel.LightOutputOverTc.Status = ParameterStatus.Error;
            // The message names the selected option by its localized label from
            // LightOutputOverTcList, which builds a new dictionary on each access.
            viewModel.LightOutputOverTc.StatusMessage = string.Format(Strings.LocalizedText26, TunableWhiteDefaults.LightOutputOverTcList[(int)viewModel.LightOutputOverTc.Value]);
        } 
        
    }

    /// <summary>
    /// Validates the Tc range, power on Tc and system failure Tc values
    /// </summary>
    /// <param name="viewModel">View Model being validated against</param>
    private static void ValidateViewModel_v105(TunableWhiteViewModelData viewModel)
    {
        // Validate TcCoolest values
        if (viewModel.TcWarmest.Value > viewModel.TcCoolest.Value)
        {
            // An inverted configured range marks both ends as errors, but only TcCoolest gets a
            // message, which names the warmest value as its lower bound.
            viewModel.TcCoolest.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
            viewModel.TcCoolest.Status = ParameterStatus.Error;
            viewModel.TcWarmest.Status = ParameterStatus.Error;
        }
        // PowerOnTc must lie within TcWarmest to TcCoolest inclusive. With a range of 2700–6500, a
        // value of 2500 is flagged with a message built from 2700.
        if (viewModel.PowerOnTc.Value < viewModel.TcWarmest.Value)
        {
            viewModel.PowerOnTc.Status = ParameterStatus.Error;
            viewModel.PowerOnTc.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
        }
        // If the range is inverted, a value can fail both tests, and this second message replaces
        // the first.
        if (viewModel.PowerOnTc.Value > viewModel.TcCoolest.Value)
        {
            viewModel.PowerOnTc.Status = ParameterStatus.Error;
            viewModel.PowerOnTc.StatusMessage = string.Format(Strings.LocalizedText23, viewModel.TcCoolest.Value);
        }
        // SystemFailureTc follows the same inclusive bounds and the same overwrite order as
        // PowerOnTc.
        if (viewModel.SystemFailureTc.Value < viewModel.TcWarmest.Value)
        {
            viewModel.SystemFailureTc.Status = ParameterStatus.Error;
            viewModel.SystemFailureTc.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
        }
        if (viewModel.SystemFailureTc.Value > viewModel.TcCoolest.Value)
        {
            viewModel.SystemFailureTc.Status = ParameterStatus.Error;
            viewModel.SystemFailureTc.StatusMessage = string.Format(Strings.LocalizedText23, viewModel.TcCoolest.Value);
        }
    }
    #endregion
    #region Validation

    /// <summary>
    /// Validation for TunableWhite ViewModel class.
    /// </summary>
    /// <param name="viewModel">viewModel</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
       
        // Null is rejected with ArgumentException rather than with a null-specific exception type.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The pattern match filters the type and also gives the typed reference that the private
        // passes need.
        if (viewModel is TunableWhiteViewModelData ViewModel)
        {
            //validate the tunable white feature viewmodel data
            ValidateViewModel_v100(ViewModel);
            ValidateLightOutputOverTc(ViewModel);
            ValidateViewModel_v105(ViewModel);
        }
        else
        {
            // Any other FeatureViewModel subtype is rejected, with the feature title inserted into
            // the message.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Strings.Title));
        }
    }

    /// <summary>
    /// Checks that a TunableWhite ViewModel is provided and validates it.
    /// </summary>
    /// <param name="viewModel">viewModel</param>
    internal static void ValidateTunableWhiteModel(FeatureViewModel viewModel)
    {
        
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (viewModel is TunableWhiteViewModelData ViewModel)
        {
            // The typed reference goes back in as a FeatureViewModel, so ValidateViewModel runs
            // its own null and type checks again before validating.
            ValidateViewModel(ViewModel);
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Strings.Title));
        }
    }
    #endregion
}
