/*
 * Checks a Tunable White view model in two ways. A null view model or one of the wrong type is
 * rejected with an ArgumentException. Range problems are not thrown: they are recorded by setting
 * the affected parameters' Status to Error and giving them a localized StatusMessage.
 * ValidateTunableWhiteModel repeats the type checks and then hands off to ValidateViewModel. That
 * method runs the colour-temperature checks first and the light-output option check second. The
 * private checks only ever set Error, never any other status, so a parameter flagged here stays
 * flagged as far as this class is concerned.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using Utility;

/// <summary>
///     Validates the values of the parameters in the TC FeatureTcProfile.
/// </summary>
internal static class TunableWhiteValidator
{
    /// <summary>
    /// Entry point that guards the input and then runs both parameter checks against the same model
    /// instance, so their errors build up on one model.
    /// </summary>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The cast with as yields null for a view model of another type, and that null is turned
        // into an ArgumentException naming the expected type.
        TunableWhiteWithoutDALI209ViewModelData model = viewModel as TunableWhiteWithoutDALI209ViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(TunableWhiteWithoutDALI209ViewModelData)));
        }

        // The pair check goes first; the light-output check touches only LightOutputOverTc, so the
        // two do not overwrite each other's messages.
        ValidateTcMinMaxPair(model);
        ValidateLightOutputOverTcControl(model);
    }

    /// <summary>
    /// Makes the same null and type checks as ValidateViewModel and then calls it, so an invalid
    /// input is rejected before any parameter is marked.
    /// </summary>
    internal static void ValidateTunableWhiteModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        TunableWhiteWithoutDALI209ViewModelData model = viewModel as TunableWhiteWithoutDALI209ViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(TunableWhiteWithoutDALI209ViewModelData)));
        }

        // Casting back to FeatureViewModel sends the already-checked model through
        // ValidateViewModel, which checks it again before validating.
        ValidateViewModel((FeatureViewModel)model);
    }

    /// <summary>
    /// Flags colour-temperature limits on the model in place and returns nothing; callers read the
    /// results from each parameter's Status and StatusMessage.
    /// </summary>
    private static void ValidateTcMinMaxPair(TunableWhiteWithoutDALI209ViewModelData viewModel)
    {
        int coolest = viewModel.TcPhysicalCoolest.Value;
        int warmest = viewModel.TcPhysicalWarmest.Value;

        // Example: coolest 3000 and warmest 5000 gives 3000 < 5000, so both parameters get the
        // same error message. Equal values pass this check.
        if (coolest < warmest)
        {
            // Invalid Pair Warm -> Cool
            viewModel.TcPhysicalWarmest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalCoolest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
            viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
        }

        // Checks that follow can overwrite a StatusMessage set above. A warmest value that fails
        // the pair check and is also below the lower limit ends up with only the LocalizedText24
        // message.
        if (viewModel.ConfigurationMethod.Value == (int)Param_ConfigurationMethod_Values.From_Feature_LB_Or_Rec)
        {
            // The FlexTune setting picks the limits: TC_Min and TC_Max when it is enabled, the
            // _DynamicFixed limits otherwise.
            if (viewModel.FlexTuneProperties.Value == (int)Feature_TC_Profile_Properties_DALI.Flex_Tune_Enabled)
            {
                if (viewModel.TcPhysicalWarmest.Value < (int)System_Physical_Range_Defaults.TC_Min)
                {
                    // Invalid Value For Warm
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24,
                                                                              (int)System_Physical_Range_Defaults.TC_Min);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }

                if (viewModel.TcPhysicalCoolest.Value > (int)System_Physical_Range_Defaults.TC_Max)
                {
                    // Invalid Value For Cool
                    viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23,
                                                                             (int)System_Physical_Range_Defaults.TC_Max);
                    viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
                }
            }
            else
            {
                // The _DynamicFixed limits are checked in the same way as above. The limit used is
                // inserted into the message, so the text shows whichever bound was applied.
                if (viewModel.TcPhysicalWarmest.Value < (int)System_Physical_Range_Defaults.TC_Min_DynamicFixed)
                {
                    // Invalid Value For Warm
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24,
                                                                              (int)System_Physical_Range_Defaults
                                                                                  .TC_Min_DynamicFixed);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }

                if (viewModel.TcPhysicalCoolest.Value > (int)System_Physical_Range_Defaults.TC_Max_DynamicFixed)
                {
                    // Invalid Value For Cool
                    viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23,
                                                                              (int)System_Physical_Range_Defaults
                                                                                  .TC_Max_DynamicFixed);
                    viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
                }
            }
        }

        // This branch compares against the literal 0 rather than an enum member. It tests the same
        // TcPhysicalWarmest and TcPhysicalCoolest values, but it marks WarmX/WarmY and CoolX/CoolY
        // instead of the TC parameters.
        if (viewModel.ConfigurationMethod.Value == 0)
        {
            if (viewModel.FlexTuneProperties.Value == (int)Feature_TC_Profile_Properties_DALI.Flex_Tune_Enabled)
            {
                // When the warm value fails, WarmX and WarmY both receive the same message and
                // Error status; the cool failure below does the same for CoolX and CoolY.
                if (viewModel.TcPhysicalWarmest.Value < (int)Flex_Tune_Physical_Range_Defaults.Warm_X_Min)
                {
                    // Invalid Value For WarmX
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  (int)Flex_Tune_Physical_Range_Defaults.Warm_X_Min);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  (int)Flex_Tune_Physical_Range_Defaults.Warm_X_Min);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }

                if (viewModel.TcPhysicalCoolest.Value > (int)System_Physical_Range_Defaults.TC_Max)
                {
                    // Invalid Value For CoolX
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  (int)System_Physical_Range_Defaults.TC_Max);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                   (int)System_Physical_Range_Defaults.TC_Max);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                }
            }
            else
            {
                if (viewModel.TcPhysicalWarmest.Value < (int)Flex_Tune_Physical_Range_Defaults.Warm_X_Min_DynamicFixed)
                {
                    // Invalid Value For WarmX
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  (int)Flex_Tune_Physical_Range_Defaults
                                                                      .Warm_X_Min_DynamicFixed);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  (int)Flex_Tune_Physical_Range_Defaults
                                                                      .Warm_X_Min_DynamicFixed);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }

                if (viewModel.TcPhysicalCoolest.Value > (int)Flex_Tune_Physical_Range_Defaults.Cool_X_Max_DynamicFixed)
                {
                    // Invalid Value For CoolX
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  (int)Flex_Tune_Physical_Range_Defaults
                                                                      .Cool_X_Max_DynamicFixed);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  (int)Flex_Tune_Physical_Range_Defaults
                                                                      .Cool_X_Max_DynamicFixed);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                }
            }
        }
    }

    private static void ValidateLightOutputOverTcControl(TunableWhiteWithoutDALI209ViewModelData viewModel)
    {
        // Calculation.IsBitSet tests the selected LightOutputOverTc value against the model's
        // CctLightOutputControlOptions. A false result marks the selection as not permitted.
        bool isValid =
            Calculation.IsBitSet((int)viewModel.LightOutputOverTc.Value, viewModel.CctLightOutputControlOptions);

        if (!isValid)
        {
            // The Light Output Over Temp Control Option is invalid according to Feature file
            viewModel.LightOutputOverTc.Status = ParameterStatus.Error;
            // The message names the rejected option by using its value as an index into
            // LightOutputOverTcList, so that value has to fall within the list's range or the
            // lookup throws.
            viewModel.LightOutputOverTc.StatusMessage = 
                string.Format(Strings.LocalizedText26, 
                                TunableWhiteDefaults.LightOutputOverTcList[(int)viewModel.LightOutputOverTc.Value]);
        }
    }
}
