namespace FeatureMultiConfigMode
{
    #region USING

    using System;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;

    #endregion

    /// <summary>
    /// Validation for MultiConfigMode Model and ViewModels. Advanced on the proven logic 
    /// </summary>
    public static class MultiConfigModeModelValidator
    {
        #region VALIDATION
        /// <summary>
        /// Validates the MultiConfigMode view model with the context of MultiConfigMode.
        /// </summary>
        /// <param name="viewModel">The view model to be validated</param>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            // Any view model that is not MultiConfigModeViewModelData is rejected with an
            // ArgumentException, and a null one is too.
            MultiConfigModeViewModelData multiConfigModeViewModel = viewModel as MultiConfigModeViewModelData;
            if (multiConfigModeViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(MultiConfigModeViewModelData).ToString()));
            }
            else
            {
                // IsValid is read but its result is not used, so this method throws only on a
                // wrong type.
                bool isValid = multiConfigModeViewModel.IsValid;
            }
        }

        /// <summary>
        /// Some times there are links between values in the settings (E.g LightMix MinLevel should be greater than Dim Level). In such cases after
        /// deserialization on change of device, the loaded settings model should be corrected to keep it valid. The user shall only see the changes 
        /// in case he/she sees the UI.
        /// </summary>
        /// <param name="viewModel">The ViewModel to be validated w.r.t to the context.</param>
        public static void CorrectModel(FeatureViewModel viewModel)
        {
            // The same type check as ValidateModel applies here before any correction.
            MultiConfigModeViewModelData multiConfigModeViewModel = viewModel as MultiConfigModeViewModelData;
            if (multiConfigModeViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(MultiConfigModeViewModelData).ToString()));
            }
            else
            {
                // IsValid is read and not used; nothing in the model is changed here.
                bool isValid = multiConfigModeViewModel.IsValid;
            }
        }
        #endregion
    }
}
