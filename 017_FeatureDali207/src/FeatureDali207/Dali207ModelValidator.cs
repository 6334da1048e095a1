/*
 * Checks and repairs the DALI 207 fast fade time and dimming curve parameters of a view model.
 * ValidateModel only marks a parameter's status when its value breaks a rule. CorrectModel applies
 * the same tests but also overwrites the value and sets the status to Error.
 * Dali207ViewModelData's constructors install both methods as its validate and correct delegates.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali207
{
    public static class Dali207ModelValidator
    {
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            // Any model that is not a Dali207ViewModelData is rejected with an ArgumentException
            // instead of being skipped.
            if (!(viewModel is Dali207ViewModelData dali207Model)) throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali207ViewModel)));

            // A model whose IsValid is false is left untouched.
            if (dali207Model.IsValid)
            {
                // Values 12 to 254 are flagged, while 255 passes. For example, 20 gets ErrorBigger
                // and keeps its value.
                if (dali207Model.FastFadeTime.Value > 11 && dali207Model.FastFadeTime.Value != 255)
                {
                    dali207Model.FastFadeTime.Status = ParameterStatus.ErrorBigger;
                    dali207Model.FastFadeTime.StatusMessage = "";
                }

                if (dali207Model.DimmingCurve.Value < 0 && dali207Model.DimmingCurve.Value != 0)
                {
                    dali207Model.DimmingCurve.Status = ParameterStatus.ErrorBigger;
                    dali207Model.DimmingCurve.StatusMessage = "";
                }
            }
        }

        public static void CorrectModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is Dali207ViewModelData dali207Model))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    nameof(Dali207ViewModel)));

            if (dali207Model.IsValid)
            {
                // Clamps to the upper limit, so 20 becomes 11 and 255 stays as it is.
                if (dali207Model.FastFadeTime.Value > 11 && dali207Model.FastFadeTime.Value != 255)
                {
                    dali207Model.FastFadeTime.Value = 11;
                    dali207Model.FastFadeTime.Status = ParameterStatus.Error;
                    dali207Model.FastFadeTime.StatusMessage = string.Empty;
                }
                
                if (dali207Model.DimmingCurve.Value < 0 && dali207Model.DimmingCurve.Value != 0)
                {
                    dali207Model.DimmingCurve.Value = 0;
                    dali207Model.DimmingCurve.Status = ParameterStatus.Error;
                    dali207Model.DimmingCurve.StatusMessage = string.Empty;
                }
            }


        }
    }
}
