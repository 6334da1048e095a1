using Utility;
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;


namespace FeatureAlo
{
    /// <summary>
    /// AloPwmValidation contains various static functions that help in
    /// validating and updating the ALO model data.
    /// </summary>
    internal static class AloPwmValidation
    {
        /// <summary>
        /// Only MGP01 models are compared against this period.
        /// </summary>
        private const Int32 FIXED_PWM_PERIOD = 4000;

        /// <summary>
        /// Perform various checks on the model data depending on the 
        /// alo configuration that has been received from connected
        /// alo sensors.
        /// </summary>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            //Check for arguments
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // Null is rejected first, so this test only has to catch a model of the wrong type;
            // the cast below then always succeeds.
            if ((viewModel is AloViewModelData) == false)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, String.Empty));
            }

            ValidateModel(viewModel as AloViewModelData);

        }

        internal static void RecalculatePwmWidth(FeatureViewModel viewModel)
        {
            //Check for arguments
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            if ((viewModel is AloViewModelData) == false)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, String.Empty));
            }

            RecalculatePwmWidth(viewModel as AloViewModelData);
        }

        #region Private Functions


        /// <summary>
        /// Update the ALO parameter status based on the pwm period and pwm width recieve 
        /// from the ALO sensor.
        /// </summary>
        private static void ValidateModel(AloViewModelData viewModel)
        {
            // Parameter Update is Applicable for MGP01 Version
            if (viewModel.FeatureVersion != (UInt16)AloSensorVersion.MGP01)
            {
                // Models of any other sensor version keep whatever status they already have.
                return;
            }
            if (viewModel.PwmPeriod != FIXED_PWM_PERIOD)
            {
                viewModel.AloValue.Status = ParameterStatus.Error;

                viewModel.AloValue.StatusMessage = Strings.ResourceStringTwo;
            }
            // Checked after the period test with no else, so a bad width sets the same error even
            // when the period is valid; neither check ever resets the status to Normal, so an
            // error set earlier stays until RecalculatePwmWidth runs.
            if (viewModel.PwmWidth !=
                AloUtility.CalculatePwmWidthValue(viewModel))
            {
                viewModel.AloValue.Status = ParameterStatus.Error;

                viewModel.AloValue.StatusMessage =
                    Strings.ResourceStringTwo;
            }
        }

        private static void RecalculatePwmWidth(AloViewModelData viewModel)
        {
            // Parameter Update is Applicable for MGP01 Version
            if (viewModel.FeatureVersion != (UInt16)AloSensorVersion.MGP01)
            {
                return;
            }
            // The width is overwritten with the computed value, so the width check in
            // ValidateModel passes afterwards; the period is left as it was, so a later validation
            // can still flag a period that is not 4000.
            viewModel.PwmWidth = AloUtility.CalculatePwmWidthValue(viewModel);

            // The status is cleared without checking the period, so this can hide a period error
            // until ValidateModel runs again.
            viewModel.AloValue.Status = ParameterStatus.Normal;

            viewModel.AloValue.StatusMessage = String.Empty;
        }

        #endregion
    }
}
