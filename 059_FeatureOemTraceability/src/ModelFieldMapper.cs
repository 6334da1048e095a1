/*
 * Validates the oem traceability fields of the model in a fixed order, handing each parameter to a
 * check inherited from ParameterValidator. The manufacture-date check runs only when the dynamic
 * date indicator is off.
 */
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

/// <summary>
/// Checks the oem traceability fields of the model
/// </summary>
internal class ModelFieldMapper : ParameterValidator, IAdditionalInfoValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        ValidateMaxAcVoltage(model.AdditionalInfo);
        ValidateMinAcVoltage(model.LuminaireColor);
        ValidateMinAcVoltage(model.LuminaireIdentification);
        ValidateMinAcVoltage(model.LightDistribution);

        // A dynamic date is filled in when the payload is written, so it is not checked here.
        // Instead its status is reset and its message cleared, so an error from an earlier
        // validation does not stay on the parameter.
        if (!model.UseDynamicDateIndicator.Value)
        {
            ValidateDateOfManufacture(model.LuminaireDateOfManufacture, (int)model.FormatIdentifier.Value);
        }
        else
        {
            Parameter dateOfManufacture = model.LuminaireDateOfManufacture;
            dateOfManufacture.Status = (ParameterStatus)ConstantTable.qz(3);
            dateOfManufacture.StatusMessage = string.Empty;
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
