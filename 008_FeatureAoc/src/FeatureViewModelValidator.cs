using System;
using FeatureAoc;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Validates the view model of the AOC feature.
/// </summary>
internal static class FeatureViewModelValidator
{
    /// <summary>
    /// PWM period every version-1.0 view model must carry; any other period marks the AOC value as
    /// an error.
    /// </summary>
    private const int FIXED_PWM_PERIOD = 4000;

    /// <summary>
    /// Validates the new view model in case of device update.
    /// </summary>
    /// <param name="viewModel">The feature view model.</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(viewModel is AocViewModelData aocViewData))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(AocViewModelData)));
        }

        FeatureValidation(aocViewData);
    }

    /// <summary>
    /// Throws ArgumentException on null or on a model that is not AocViewModelData, as
    /// ValidateViewModel does.
    /// </summary>
    internal static void ApplyPwmWidth(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(viewModel is AocViewModelData aocViewData))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(AocViewModelData)));
        }

        OnDeviceUpdate(aocViewData);
    }

    /// <summary>
    /// Represents the custom view model validation for feature enabled/disabled state and the general AOC's value.
    /// </summary>
    /// <param name="viewModel">The feature's AOC view model.</param>
    private static void FeatureValidation(AocViewModelData viewModel)
    {
        // If the AOC Value is old version - we don't validate it - for backward compatibility
        if (viewModel.FeatureVersion != (int)FeatureAocConstants.FeatureAlgorithmVersion.V_1_0)
        {
            // Settings of other versions keep their status unchanged.
            return;
        }

        // The checks never reset Status to Normal, so any one mismatch leaves the error in place
        // even when later checks pass.
        if (viewModel.FeatureEnabled != viewModel.PwmEnabled)
        {
            viewModel.AocValue.Status = ParameterStatus.Error;
            viewModel.AocValue.StatusMessage = Strings.LocalizedLabel;
        }

        if (viewModel.PwmPeriod != FIXED_PWM_PERIOD)
        {
            viewModel.AocValue.Status = ParameterStatus.Error;
            viewModel.AocValue.StatusMessage = Strings.LocalizedLabel;
        }

        // Compares the stored width against a fresh calculation, so a width that no longer matches
        // the current inputs is flagged.
        if (viewModel.PwmWidth != AocUtility.CalculatePwmWidthValue(viewModel))
        {
            viewModel.AocValue.Status = ParameterStatus.Error;
            viewModel.AocValue.StatusMessage = Strings.LocalizedLabel;
        }
    }

    private static void OnDeviceUpdate(AocViewModelData viewModel)
    {
        // If the feature is old version - we don't support data obtaining for it
        if (viewModel.FeatureVersion != (int)FeatureAocConstants.FeatureAlgorithmVersion.V_1_0)
        {
            return;
        }

        // Recomputes the width before the status is reset, so the width check in FeatureValidation
        // matches right after a device update.
        viewModel.PwmWidth = AocUtility.CalculatePwmWidthValue(viewModel);
        // Copies PwmEnabled into FeatureEnabled so the enabled-state check in FeatureValidation
        // agrees.
        viewModel.FeatureEnabled = viewModel.PwmEnabled;
        viewModel.AocValue.Status = ParameterStatus.Normal;
        viewModel.AocValue.StatusMessage = string.Empty;
    }
}
