using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
namespace FeatureDali207DC
{
    /// <summary>
    /// Static checks for Dali207DCViewModelData only; any other FeatureViewModel type, or null, is
    /// rejected with an ArgumentException.
    /// </summary>
    public static class Dali207DCModelValidator
    {
        /// <summary>
        /// Validates all parameters in the model. 
        /// Go through all the parameters, check the value and put proper status and status messages.
        /// All parameters should have status valid with empty status message if they are fine, otherwise status invalid and status message 
        /// letting user know which value is not allowed.
        /// </summary>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            var dali = viewModel as Dali207DCViewModelData;

            #region Validations omitted for all standard validations applied accross parameters: AllowedValues, Readonly, DataLength
            if (dali is null)
            {
                // The message is formatted with the expected type name so the caller can see which
                // model type was required.
                throw new ArgumentException((String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali207DCViewModelData))));
            }
            // A model already marked invalid, for example one inherited through a copy, is left
            // untouched. Statuses here are only ever set to Invalid and never reset to valid.
            if (dali.IsValid) // before starting validate model, proceed only when this validator process is not invalid already inherited when copy, new feature.
            {
                //Fast Fade Time Channel 1 [syntactic] Validation
                if (dali.FastFadeTime.Value > 255 && dali.FastFadeTime.Value != 254)
                {
                    dali.FastFadeTime.Status = ParameterStatus.Invalid;
                    dali.FastFadeTime.StatusMessage = string.Empty;
                }

                //Fast Fade Time Channel 2 [syntactic] Validation
                if (dali.FastFadeTime2.Value > 255 && dali.FastFadeTime2.Value != 254)
                {
                    dali.FastFadeTime2.Status = ParameterStatus.Invalid;
                    dali.FastFadeTime2.StatusMessage = string.Empty;
                }


                //DimmingCurve Channel 1  [syntactic] Validation
                if (dali.DimmingCurve.Value < 0 && dali.DimmingCurve.Value != 0)
                {
                    dali.DimmingCurve.Status = ParameterStatus.Invalid;
                    dali.DimmingCurve.StatusMessage = string.Empty;
                }


                //DimmingCurve Channel 2  [syntactic] Validation
                if (dali.DimmingCurve2.Value < 0 && dali.DimmingCurve2.Value != 0)
                {
                    dali.DimmingCurve2.Status = ParameterStatus.Invalid;
                    dali.DimmingCurve2.StatusMessage = string.Empty;
                }


            }
            #endregion
        }

        /// <summary>
        /// CorrectModel changes no values. It repeats the type check and then runs the same
        /// validation.
        /// </summary>
        public static void CorrectModel(FeatureViewModel viewModel)
        {
            var dali = viewModel as Dali207DCViewModelData;
            if (dali == null)
                throw new ArgumentException((String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali207DCViewModelData))));

            // dali has already passed the type check, so the check inside ValidateModel succeeds
            // here.
            ValidateModel(dali);
        }
    }
}
