/*
 * Validates an OemTraceabilityViewModelData by passing its fields, one call each and in a fixed
 * order, to validators inherited from ParameterValidator. The manufacture date is checked against
 * the format identifier only when the dynamic date indicator is off. When the indicator is on, the
 * date field is hidden instead, which matches the codec: on export it either stamps the current
 * time or writes the no-date marker.
 */
using FeatureOemTraceability;

internal class OemTraceabilityBinder : ParameterValidator, IAdditionalInfoValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        ValidateMaxAcVoltage(model.AdditionalInfo);
        ValidateMinAcVoltage(model.LuminaireColor);
        ValidateMinAcVoltage(model.LuminaireIdentification);
        ValidateMinAcVoltage(model.LightDistribution);

        if (!model.UseDynamicDateIndicator.Value)
        {
            // The format identifier's value is cast to int so the date validator knows which
            // layout the date text must follow.
            ValidateDateOfManufacture(model.LuminaireDateOfManufacture, (int)model.FormatIdentifier.Value);
        }
        else
        {
            // Setting Hidden and clearing the message together ensures that an error left over
            // from an earlier manual-date validation is not kept once the dynamic indicator is
            // switched on.
            model.LuminaireDateOfManufacture.Status = FeatureGenerics.ViewModel.ParameterStatus.Hidden;
            model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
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
