using System;
using FeatureAPL;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Validates the view models provided to the APL feature.
/// </summary>
internal static class ViewModelValidator
{
    /// <summary>
    /// Validates that the view model is set and is an APL view model.
    /// </summary>
    /// <param name="viewModel">The view model to be validated.</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        // Both validators run the same checks and differ only in the type name put into the error
        // message.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // A soft cast is used so that a wrong type becomes an ArgumentException rather than an
        // InvalidCastException.
        APLViewModelData model = viewModel as APLViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "APLViewModel"));
        }
    }

    /// <summary>
    /// Validates that the view model is set and has the APL view model data type.
    /// </summary>
    /// <param name="viewModel">The view model to be validated.</param>
    internal static void ValidateViewModelType(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        APLViewModelData model = viewModel as APLViewModelData;
        if (model == null)
        {
            // In both methods a null argument also raises ArgumentException, not
            // ArgumentNullException.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "APLViewModelData"));
        }
    }
}
