/*
 * Checks the fast fade time and dimming curve parameters of a Dali207MCViewModelData model and
 * marks out-of-range ones as errors. CorrectModel repeats the type check and then hands off to
 * ValidateModel. No checks run unless the model reports itself valid. The fourth curve is checked
 * only for feature version 1. Flagging sets Error status with an empty message and never clears an
 * earlier status.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali207MC
{
    public static class Dali207MCModelValidator
    {
        /// <summary>
        /// Validates the model.
        /// And updates Status and StatusMessages of the model
        /// </summary>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            var dimCurveModel = viewModel as Dali207MCViewModelData;

            // The cast gives null for any other model type, and that case becomes an
            // ArgumentException naming the actual type.
            if (dimCurveModel == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel.GetType()));

            // Models already marked invalid skip every range check, so none of their parameter
            // statuses change here.
            if (!dimCurveModel.IsValid)
                return;

            // Fast fade time passes at 0 through 5 and at 6. For example, 3 and 6 pass, while 7 is
            // flagged because it exceeds 5 and is not 6.
            if (dimCurveModel.FastFadeTime.Value > 5 && dimCurveModel.FastFadeTime.Value != 6)
            {
                // Only Error is set, with an empty message, so a parameter that passes keeps
                // whatever status it had before.
                dimCurveModel.FastFadeTime.Status = ParameterStatus.Error;
                dimCurveModel.FastFadeTime.StatusMessage = String.Empty;
            }
            
            // Dimming curve passes at 0 and at 2 or more. A value of 1 is below 2 and not 0, so it
            // is flagged.
            if (dimCurveModel.DimmingCurve.Value < 2 && dimCurveModel.DimmingCurve.Value != 0)
            {
                dimCurveModel.DimmingCurve.Status = ParameterStatus.Error;
                dimCurveModel.DimmingCurve.StatusMessage = String.Empty;
            }


            //curve 2 & 3
            if (dimCurveModel.FastFadeTime2.Value > 5 && dimCurveModel.FastFadeTime2.Value != 6)
            {
                dimCurveModel.FastFadeTime2.Status = ParameterStatus.Error;
                dimCurveModel.FastFadeTime2.StatusMessage = String.Empty;
            }

            if (dimCurveModel.DimmingCurve2.Value < 2 && dimCurveModel.DimmingCurve2.Value != 0)
            {
                dimCurveModel.DimmingCurve2.Status = ParameterStatus.Error;
                dimCurveModel.DimmingCurve2.StatusMessage = String.Empty;
            }

            if (dimCurveModel.FastFadeTime3.Value > 5 && dimCurveModel.FastFadeTime3.Value != 6)
            {
                dimCurveModel.FastFadeTime3.Status = ParameterStatus.Error;
                dimCurveModel.FastFadeTime3.StatusMessage = String.Empty;
            }

            if (dimCurveModel.DimmingCurve3.Value < 2 && dimCurveModel.DimmingCurve3.Value != 0)
            {
                dimCurveModel.DimmingCurve3.Status = ParameterStatus.Error;
                dimCurveModel.DimmingCurve3.StatusMessage = String.Empty;
            }


            // Check 4th dimming curve params
            if (dimCurveModel.FeatureVersion == 1)
            {
                // Only feature version 1 checks the fourth curve; other versions leave
                // FastFadeTime4 and DimmingCurve4 untouched.
                if (dimCurveModel.FastFadeTime4.Value > 5 && dimCurveModel.FastFadeTime4.Value != 6)
                {
                    dimCurveModel.FastFadeTime4.Status = ParameterStatus.Error;
                    dimCurveModel.FastFadeTime4.StatusMessage = String.Empty;
                }

                // This is the same rule as the other curves, written as nested ifs: any value
                // below 2 except 0 is flagged.
                if (dimCurveModel.DimmingCurve4.Value < 2)
                {
                    if (dimCurveModel.DimmingCurve4.Value != 0)
                    {
                        dimCurveModel.DimmingCurve4.Status = ParameterStatus.Error;
                        dimCurveModel.DimmingCurve4.StatusMessage = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Corrects the model.
        /// Updates Status/StatusMessages of the ViewModel that was passed
        /// </summary>
        public static void CorrectModel(FeatureViewModel viewModel)
        {
            var dimCurveModel = viewModel as Dali207MCViewModelData;

            if (dimCurveModel == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel.GetType()));

            // The model has already passed the same type check, so the outcome matches a direct
            // ValidateModel call.
            ValidateModel(dimCurveModel);
        }
    }
}
