using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

/// <summary>
/// Contains methods to perform validation on the json model fields.
/// </summary>
internal class LuminaireDataWriter : ParameterValidator, IAdditionalInfoValidator
{
  /// <summary>
  /// Validates the hex model by setting the status and status message of the parameters.
  /// </summary>
  /// <param name="model">The view model.</param>
  /// <remarks>The luminaire identification, manufacturer name, style and date of manufacture parameters are validated.</remarks>
  public void ValidateModel(OemTraceabilityViewModelData model)
  {
    ValidateMinAcVoltage(model.LuminaireIdentification);
    ValidateMinAcVoltage(model.LuminaireManufacturerName);
    ValidateMinAcVoltage(model.LuminaireStyle);

    // When the dynamic date indicator is set, the manufacture date is marked valid without
    // checking it, so any stored date passes.
    if (model.UseDynamicDateIndicator.Value)
    {
      model.LuminaireDateOfManufacture.Status = ParameterStatus.Valid;
      model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
    }
    else
    {
      // The format identifier value is passed as an int so the date check can depend on the record
      // format.
      ValidateDateOfManufacture(model.LuminaireDateOfManufacture, (int)model.FormatIdentifier.Value);
    }
  }
}
