using System;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

/// <summary>
/// Contains methods to perform validation on the json model fields.
/// </summary>
internal class IdentificationNumberValidator : ParameterValidator, IAdditionalInfoValidator
{
  /// <summary>
  /// This is ulong.MaxValue written as decimal text, the 20-digit upper bound that the parse check
  /// below enforces.
  /// </summary>
  public const string MASK_IDENTIFICATION_VALUE = "18446744073709551615";

  /// <summary>
  /// Validates the JSON model by setting the status and status message of the parameters.
  /// </summary>
  /// <param name="model">The view model object.</param>
  /// <remarks>The additional info, service tag, luminaire designation and Luminaire ID parameters are validated.</remarks>
  public void ValidateModel(OemTraceabilityViewModelData model)
  {
    // Additional info is checked against its maximum, while service tag and designation below are
    // checked against their minimum.
    ValidateMaxAcVoltage(model.AdditionalInfo);

    ValidateMinAcVoltage(model.ServiceTag);

    ValidateMinAcVoltage(model.LuminaireDesignation);

    // When the device UID is in use, or no number was entered, the maximum value is stored and
    // accepted.
    if (model.UseDeviceUid.Value ||
        (string.IsNullOrEmpty(model.IdentificationNumber.Value)))
    {
      model.IdentificationNumber.Value = MASK_IDENTIFICATION_VALUE;
      model.IdentificationNumber.Status = ParameterStatus.Valid;
      model.IdentificationNumber.StatusMessage = string.Empty;
      return;
    }

    // Luniaire Identification
    //  1. Must not exceed 18,446,744,073,709,551,615 (20 characters)
    if (ulong.TryParse(model.IdentificationNumber.Value, out ulong _) == false)
    {
      // Any text that fails ulong parsing gets the size-exceeded message, including non-digits,
      // signs and blank spaces, not only values that are too large.
      model.IdentificationNumber.Status = ParameterStatus.Invalid;
      model.IdentificationNumber.StatusMessage = FeatureOemTraceability.Strings.IdentificationSizeExceeded;
    }
    else
    {
      // Leading zeros are stripped to normalise the number. For example, "000" becomes "0" and
      // "0042" becomes "42".
      if (model.IdentificationNumber.Value.TrimStart('0') == string.Empty)
      {
        model.IdentificationNumber.Value = "0";
      }
      else
      {
        model.IdentificationNumber.Value = model.IdentificationNumber.Value.TrimStart('0');
      }
      model.IdentificationNumber.Status = ParameterStatus.Valid;
      model.IdentificationNumber.StatusMessage = string.Empty;
    }
  }
}
