/*
 * Checks that a view model given to this feature is non-null and is a DtlLockViewModelData,
 * throwing ArgumentException with a formatted message otherwise.
 */
using System;
using FeatureDtlLock;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class ValidationHandlers
{
    /// <summary>
    /// Passes for any DtlLockViewModelData instance, subclasses included, since the as cast accepts
    /// them; nothing inside the model is checked.
    /// </summary>
    internal static void ValidateDtlLockModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DtlLockViewModelData model = viewModel as DtlLockViewModelData;

        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlLockViewModelData)));
        }
    }

    /// <summary>
    /// Runs the same two checks as ValidateDtlLockModel.
    /// </summary>
    internal static void ValidateDtlLockViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        DtlLockViewModelData model = viewModel as DtlLockViewModelData;

        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlLockViewModelData)));
        }
    }
}
