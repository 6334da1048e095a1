/*
 * Validates each OEM traceability parameter of a view model by passing it to a ParameterValidator
 * check. The manufacture date is handled separately when the dynamic date indicator is on.
 */
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

internal class OemTraceabilityVisitor : ParameterValidator,
                                        IAdditionalInfoValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        ValidateMaxAcVoltage(model.AdditionalInfo);
        ValidateMinAcVoltage(model.LuminaireColor);
        ValidateMinAcVoltage(model.LuminaireIdentification);

        // A dynamic date is produced at export time, so the entered date is not checked. Its
        // status is set to a fixed ParameterStatus value and its message is cleared, which also
        // removes any message left by an earlier validation.
        if (model.UseDynamicDateIndicator.Value)
        {
            ((Parameter)model.LuminaireDateOfManufacture).Status = (ParameterStatus)ConstantTable.qz(3);
            ((Parameter)model.LuminaireDateOfManufacture).StatusMessage = string.Empty;
        }
        else
        {
            // Date rules depend on the record format, so the FormatIdentifier value is passed as
            // an int.
            ValidateDateOfManufacture(model.LuminaireDateOfManufacture,
                                      (int)model.FormatIdentifier.Value);
        }

        ValidateMinAcVoltage(model.MinAcMainsVoltage);
        ValidateMaxAcVoltage(model.MaxAcMainsVoltage);
        ValidateDistributionType(model.DistributionType);
        ValidateCct(model.Cct);
        ValidateLightOutput(model.NominalLightOutput);
        ValidateNominalInputPower(model.NominalInputPower);
        ValidateLuminaireColorCode(model.LuminaireColorCode);
        ValidateLuminaireLightSource(model.LuminaireLightSource);
        ValidateInputPowerAtPhysical(model.InputPowerAtPhysicalMinLevel);
        ValidateInputPowerAtNominal(model.InputPowerAtNominalInputPower);
        ValidateDaliDimLevelPf08(model.DaliDimLevelPfZeroDotEight);
        ValidateDaliDimLevelPf09(model.DaliDimLevelPfZeroDotNine);
        ValidateDaliDimLevelPf07(model.DaliDimLevelPfZeroDotSeven);
    }
}
