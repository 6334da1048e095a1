/*
 * Checks the Scene0 parameter of a CodedMainsViewModelData and can clear it. Both methods throw
 * ArgumentException for any other view model type. They act only when the model is valid and
 * Scene0 is above ConstantTable.nd(2) and not equal to ConstantTable.nd(3). Validation flags such
 * a value, and reset sets it to ConstantTable.nd(2) and clears its flag.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureCodedMains
{
    public static class CodedMainsModelValidator
    {
        internal static void ValidateParameterStatus(FeatureViewModel viewModel)
        {
            // The as-cast gives null for any other FeatureViewModel type, so the check below
            // throws ArgumentException instead of failing later on null.
            CodedMainsViewModelData viewModelData = viewModel as CodedMainsViewModelData;
            if (viewModelData == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, StringResources.Lookup(11454)));
            }

            bool valid = viewModelData.IsValid;
            // Invalid models and values at or below nd(2) keep their current status untouched.
            if (!valid || viewModelData.Scene0.Value <= ConstantTable.nd(2))
            {
                return;
            }

            if (viewModelData.Scene0.Value != ConstantTable.nd(3))
            {
                viewModelData.Scene0.Status = (ParameterStatus)ConstantTable.nd(4);
                viewModelData.Scene0.StatusMessage = Strings.qq;
            }
        }

        internal static void ResetParameterStatus(FeatureViewModel viewModel)
        {
            CodedMainsViewModelData viewModelData = viewModel as CodedMainsViewModelData;
            if (viewModelData == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, StringResources.Lookup(11398)));
            }

            bool valid = viewModelData.IsValid;
            if (!valid || viewModelData.Scene0.Value <= ConstantTable.nd(2))
            {
                return;
            }

            if (viewModelData.Scene0.Value != ConstantTable.nd(3))
            {
                // Value, status and message change together, so afterwards ValidateParameterStatus
                // returns early for this value.
                viewModelData.Scene0.Value = (byte)ConstantTable.nd(2);
                viewModelData.Scene0.Status = (ParameterStatus)ConstantTable.nd(1);
                viewModelData.Scene0.StatusMessage = string.Empty;
            }
        }
    }
}
