using System;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

/// <summary>
/// Represents a validator for the general case which is when no format indicator is specified.
/// </summary>
internal class OemTraceabilityValidator : ParameterValidator, IAdditionalInfoValidator
{
    /// <summary>
    /// Validates the format identifier, the GTIN and the identification number of the model for the general case.
    /// </summary>
    /// <param name="model">The current content viewpoint view model.</param>
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        // An unsupported format identifier falls back to the smallest supported key; Min throws if
        // the dictionary is empty.
        if (!model.SupportedContentFormat.ContainsKey(model.FormatIdentifier.Value))
        {
            model.FormatIdentifier.Value = model.SupportedContentFormat.Keys.Min();
            model.FormatIdentifier.Status = ParameterStatus.Ok;
            model.FormatIdentifier.StatusMessage = string.Empty;
        }

        // The expected GTIN length is one less than the parsed Max, so Max must hold an integer
        // string or Parse throws; for example a Max of "14" gives a required length of 13.
        int gtinLength = int.Parse(model.Gtin.Max) - 1;
        model.Gtin.Value = OemValidationHelper.NormalizeGtin(model.Gtin);
        // The default placeholder skips the length and digit checks and is always reported as Ok.
        if (model.Gtin.Value != OemValidationHelper.DefaultGtin)
        {
            // The length check runs before the digit check, so a value that has the wrong length
            // and also holds non-digits reports only the length message.
            if (model.Gtin.Value.Length > 0 && model.Gtin.Value.Length != gtinLength)
            {
                model.Gtin.Status = ParameterStatus.Invalid;
                model.Gtin.StatusMessage = Strings.MsgIorlcDocIdentificationNumberErrorAccept;
            }
            else if (model.Gtin.Value.Length > 0 && !IsDigitsOnly(model.Gtin.Value))
            {
                model.Gtin.Status = ParameterStatus.Invalid;
                model.Gtin.StatusMessage = Strings.MsgGtinErrorDigitsOnly;
            }
        }
        else
        {
            model.Gtin.Status = ParameterStatus.Ok;
            model.Gtin.StatusMessage = string.Empty;
        }

        // An empty identification number, or one replaced by the device UID, is reset to the
        // default and accepted.
        if (!model.UseDeviceUid.Value
            && !string.IsNullOrEmpty(model.IdentificationNumber.Value))
        {
            // The ulong parse rejects signs, spaces and values above ulong.MaxValue; on failure
            // the method returns immediately, so nothing after this point runs.
            if (!ulong.TryParse(model.IdentificationNumber.Value, out ulong _))
            {
                model.IdentificationNumber.Status = ParameterStatus.Invalid;
                model.IdentificationNumber.StatusMessage = Strings.MsgIorlcDocIdentificationNumberErrorAccept;
                return;
            }

            // An all-zero number becomes the default placeholder rather than an empty string; any
            // other value loses its leading zeros, so "00042" becomes "42".
            if (model.IdentificationNumber.Value.All(c => c == '0'))
            {
                model.IdentificationNumber.Value = FeatureOemTraceabilityConstants.Default;
            }
            else
            {
                model.IdentificationNumber.Value = model.IdentificationNumber.Value.TrimStart('0');
            }

            model.IdentificationNumber.Status = ParameterStatus.Ok;
            model.IdentificationNumber.StatusMessage = string.Empty;
        }
        else
        {
            model.IdentificationNumber.Value = FeatureOemTraceabilityConstants.Default;
            model.IdentificationNumber.Status = ParameterStatus.Ok;
            model.IdentificationNumber.StatusMessage = string.Empty;
        }
    }

    /// <summary>
    /// Checks whether the input consists of digits only.
    /// </summary>
    /// <param name="inputString">The input to check.</param>
    /// <returns>True when every character is a digit.</returns>
    private bool IsDigitsOnly(string inputString)
    {
        // char.IsDigit accepts every Unicode decimal digit, not only ASCII 0 to 9.
        return inputString.All(char.IsDigit);
    }
}
