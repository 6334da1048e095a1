using System;
using FeatureDtlUnlock;
using FeatureGenerics.ViewModel;

internal static class DtlUnlockValidator
{
    /// <summary>
    /// The feature DTL Unlock lock status min value
    /// </summary>
    private const int LOCK_STATUS_MIN = 0;

    /// <summary>
    /// The feature DTL Unlock lock status max value
    /// </summary>
    private const int LOCK_STATUS_MAX = 1;

    /// <summary>
    /// The feature DTL Unlock unlock command disabled value
    /// </summary>
    private const int UNLOCK_COMMAND_DISABLED = 0;

    /// <summary>
    /// The feature DTL Unlock unlock command enabled value
    /// </summary>
    private const int UNLOCK_COMMAND_ENABLED = 1;

    /// <summary>
    /// Validate the DTL unlock feature view model.
    /// </summary>
    /// <param name="viewModel">Existing DTL unlock feature view model</param>
    /// <returns></returns>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel is null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Only the type is checked here; value checks are in ValidateDtlUnlockModel.
        if (!(viewModel is DtlUnlockViewModelData))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FeatureDtlUnlock)));
        }
    }

    /// <summary>
    /// Validate the feature view model class.
    /// </summary>
    /// <param name="viewModel">Stored feature view model</param>
    /// <returns></returns>
    internal static void ValidateDtlUnlockModel(FeatureViewModel viewModel)
    {
        if (viewModel is null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DtlUnlockViewModelData featureViewModel = viewModel as DtlUnlockViewModelData;

        if (featureViewModel is null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceStrings.GetString(17409)));
        }

        // The range checks below run only on a model already marked valid, and they add warnings
        // rather than errors.
        if (featureViewModel.IsValid)
        {
            // Check unlock command
            if (featureViewModel.UnlockCommandValue.Value != UNLOCK_COMMAND_DISABLED && featureViewModel.UnlockCommandValue.Value != UNLOCK_COMMAND_ENABLED)
            {
                featureViewModel.UnlockCommandValue.Status = ParameterStatus.Warning;
                featureViewModel.UnlockCommandValue.StatusMessage = string.Format(Strings.GenericText, Strings.UnlockCommandText);
            }
            // Check lock status
            if (featureViewModel.LockStatusValue.Value != LOCK_STATUS_MIN && featureViewModel.LockStatusValue.Value != LOCK_STATUS_MAX)
            {
                featureViewModel.LockStatusValue.Status = ParameterStatus.Warning;
                featureViewModel.LockStatusValue.StatusMessage = string.Format(Strings.GenericText, Strings.LockStatusText);

                featureViewModel.IsUnlockStatusAvailable = true;
            }
        }
    }
}
