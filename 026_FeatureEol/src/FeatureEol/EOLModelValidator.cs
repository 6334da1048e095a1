using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureEol
{
    public static class EOLModelValidator
    {
        /// <summary>
        /// Marks a value as an error when the model is otherwise valid and the value is not a
        /// multiple of StepSize. A StepSize of zero throws DivideByZeroException.
        /// </summary>
        internal static void ValidateStepAlignment(FeatureViewModel viewModel)
        {
            var model = viewModel as EOLViewModelData;
            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(EOLViewModel)));
            }

            if (model.IsValid)
            {
                if (model.EOLValue.Value % model.StepSize != 0)
                {
                    model.EOLValue.Status = ParameterStatus.Error;
                    model.EOLValue.StatusMessage = String.Format(Strings.EOL_Message_Validation_Step_Size_Required, model.StepSize);
                    return;
                }
            }
        }

        /// <summary>
        /// Rounds a misaligned value of an otherwise valid model toward zero to a multiple of
        /// StepSize. For example, 23 with step 5 becomes 20, and -23 becomes -20.
        /// </summary>
        internal static void NormalizeModel(FeatureViewModel viewModel)
        {
            var model = viewModel as EOLViewModelData;
            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(EOLViewModel)));
            }

            if (model.IsValid)
            {
                if (model.EOLValue.Value % model.StepSize != 0)
                {
                    // The change is made on a clone and then copied back, so the model is updated
                    // through Copy rather than by setting the value directly.
                    var temp = (EOLViewModelData)(model.Clone());

                    temp.EOLValue.Value = (model.EOLValue.Value / model.StepSize) * model.StepSize;

                    model.Copy(temp);
                }
            }
        }
    }
}
