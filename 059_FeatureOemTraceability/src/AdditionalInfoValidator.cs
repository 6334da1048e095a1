using FeatureOemTraceability;

/// <summary>
/// Validates the additional info of the model.
/// </summary>
internal class AdditionalInfoValidator : ParameterValidator, IAdditionalInfoValidator
{
    /// <summary>
    /// Set the validation property in the model.
    /// </summary>
    /// <param name="model">The model to perform validations on.</param>
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        // The additional info field is passed to ValidateMaxAcVoltage, which sets the field's
        // validation state on the model.
        ValidateMaxAcVoltage(model.AdditionalInfo);
    }
}
