using FeatureGenerics.ViewModel;

namespace FeatureLumiStep
{
    #region Model Validator
    /// <summary>
    /// This static class contains all the type specific validations and dependencies between the
    /// parameters/sub features of a feature.
    /// </summary>
    public static class LumiStepModelValidator
    {
        /// <summary>
        /// This function validates DIM-period against the known configurations.
        /// </summary>
        /// <param name="viewModel">Feature's view model</param>
        internal static void ValidateModelParameters(FeatureViewModel viewModel)
        {
            LumiStepViewModelData model = viewModel as LumiStepViewModelData;
            if (model == null)
            {
                // Passing any other model type is a programming error, so an exception is thrown
                // instead of the model being marked invalid.
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(LumiStepViewModelData).ToString()));
            }

            // The period is only checked when the model is already valid, so an existing error
            // message is not overwritten.
            if (model.IsValid)
            {
                // Validate only when model is valid
                if (LumiStepViewModelDefaults.Configurations.ContainsKey(model.DimPeriod.Value) == false)
                {
                    // Only values listed as keys in Configurations are accepted; the dim level is
                    // not checked here.
                    model.DimPeriod.Status = ParameterStatus.Invalid;
                    model.DimPeriod.StatusMessage = Strings.DescriptionText;
                }
            }
        }

        /// <summary>
        /// Function to validate lumi step view model
        /// </summary>
        /// <param name="viewModel">Feature's view model</param>
        internal static void ValidateModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        {
            ValidateModelParameters(viewModel);
        }

    }
    #endregion
}
