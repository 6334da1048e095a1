using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Validation and correction of the view model. The parameters are checked against their
    /// ranges by the view model itself; only the model's type is checked here.
    /// </summary>
    internal static class MinDimLevel1To10VValidateCorrect
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is MinDimLevel1To10VViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MinDimLevel1To10VViewModelData)));
            }
        }

        /// <summary>
        /// Correcting only validates again; no value is changed.
        /// </summary>
        internal static void CorrectViewModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}
