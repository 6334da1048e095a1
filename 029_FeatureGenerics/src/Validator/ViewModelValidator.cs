namespace FeatureGenerics.Validator
{
    #region

    using FeatureGenerics.ViewModel;

    #endregion

    /// <summary>
    /// Validates and corrects one feature view model: every parameter by its own limits first, then
    /// the whole model by the delegates the feature sets (its cross-parameter rules).
    /// </summary>
    public class ViewModelValidator
    {
        private ValidateModel _validateModel;
        private CorrectModel _correctModel;

        /// <summary>
        /// Set while a validation runs. Status and value changes made by the rules raise
        /// ParameterChanged, which asks the model to validate again; such nested requests are
        /// ignored, as the running validation ends with the current values.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Marks the parameters of a model that break the feature's rules.
        /// </summary>
        public delegate void ValidateModel(FeatureViewModel viewModel);

        /// <summary>
        /// Changes the values of a model so that they keep the feature's rules.
        /// </summary>
        public delegate void CorrectModel(FeatureViewModel viewModel);

        public void SetValidateModelDelegate(ValidateModel validateModel)
        {
            _validateModel = validateModel;
        }

        public void SetCorrectModelDelegate(CorrectModel correctModel)
        {
            _correctModel = correctModel;
        }

        /// <summary>
        /// Validates each parameter, then runs the model's validate rule, so the rule sees the
        /// parameters' own status.
        /// </summary>
        public void Validate(FeatureViewModel viewModel)
        {
            if (_running)
            {
                return;
            }

            _running = true;
            try
            {
                ValidateParameters(viewModel);
            }
            finally
            {
                _running = false;
            }
        }

        /// <summary>
        /// Clips each parameter into its limits, runs the model's correct rule, and validates the
        /// result.
        /// </summary>
        public void ValidateAndCorrect(FeatureViewModel viewModel)
        {
            if (_running)
            {
                return;
            }

            _running = true;
            try
            {
                foreach (Parameter parameter in viewModel.Parameters.Values)
                {
                    parameter.Clip();
                }

                _correctModel?.Invoke(viewModel);

                ValidateParameters(viewModel);
            }
            finally
            {
                _running = false;
            }
        }

        private void ValidateParameters(FeatureViewModel viewModel)
        {
            foreach (Parameter parameter in viewModel.Parameters.Values)
            {
                parameter.Validate();
            }

            _validateModel?.Invoke(viewModel);
        }
    }
}
