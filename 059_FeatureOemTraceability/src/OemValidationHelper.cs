using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Helper for Feature OEM traceability.
/// </summary>
internal static class OemValidationHelper
{
    #region general helper
    /// <summary>
    /// A format key of -1 selects the general validator in ValidatorFactory and must not clash with
    /// any real format identifier.
    /// </summary>
    private const int GENERAL_FIELDS_FORMAT = -1;

    /// <summary>
    /// Gets the default GTIN format place holder.
    /// </summary>
    internal static string DefaultGtin { get { return FeatureOemTraceabilityConstants.Default; } }

    /// <summary>
    /// Gets the default device's unique identification placeholder.
    /// </summary>
    internal static string DefaultIdentificationNumber { get { return FeatureOemTraceabilityConstants.PlainTextPlaceholder; } }

    /// <summary>
    /// Gets the length of General fields relevant to input GTIN validity length,( when provided).
    /// </summary>
    internal static int DefaultLength
    {
        // This is the sum of the nominal power and power factor field lengths; the catalog number
        // field is not included.
        get { return FormatFieldsHelper.LuminaireNominalPowerFieldLength + FormatFieldsHelper.LuminairePowerFactorFieldLength; }
    }

    /// <summary>
    /// Gets the maximum length of General fields relevant ,as are fixed.
    /// </summary>
    internal static int AlternateLength
    {
        // This is the same sum plus the catalog number field length, so it always exceeds
        // DefaultLength by the catalog number length.
        get { return FormatFieldsHelper.LuminaireNominalPowerFieldLength + FormatFieldsHelper.LuminairePowerFactorFieldLength + FormatFieldsHelper.CatalogNumberFieldLength; }
    }

    /// <summary>
    /// Runs the general validator and the validator of the current format.
    /// </summary>
    /// <param name="viewModel">View model data.</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        // A null view model or one of another type fails this cast and causes the exception below.
        var model = viewModel as OemTraceabilityViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, FeatureOemTraceabilityViewModelValues.FeatureName));
        }

        // The general validator runs first because it may replace an unsupported FormatIdentifier.
        // The format-specific validator is then created from the corrected value.
        ValidatorFactory.CreateValidator(GENERAL_FIELDS_FORMAT).ValidateModel(model);
        ValidatorFactory.CreateValidator(model.FormatIdentifier.Value).ValidateModel(model);
    }

    /// <summary>
    /// Gets the current Gtin parameter value, or the default placeholder when absent.
    /// </summary>
    /// <param name="value">Current parameter value.</param>
    /// <returns>The parameter value or the default placeholder.</returns>
    internal static string NormalizeGtin(Parameter<string> value)
    {
        var paramValue = value != null && !string.IsNullOrEmpty(value.Value) ? value.Value : DefaultGtin;
        // An empty string or a null parameter is replaced by the placeholder; any other value is
        // returned unchanged.
        return (paramValue == DefaultGtin) ? DefaultGtin : paramValue;
    }

    /// <summary>
    /// Gets the current identification number parameter value, or the default placeholder when absent.
    /// </summary>
    /// <param name="value">Current parameter value.</param>
    /// <returns>The parameter value or the default placeholder.</returns>
    internal static string NormalizeIdentificationNumber(Parameter<string> value)
    {
        var paramValue = value != null && !string.IsNullOrEmpty(value.Value) ? value.Value : DefaultIdentificationNumber;
        return (paramValue == DefaultIdentificationNumber) ? DefaultIdentificationNumber : paramValue;
    }

    /// <summary>
    /// Validate properties related to view model gtin and format identification number.
    /// </summary>
    /// <param name="viewModel">Incoming data view model.</param>
    internal static void ValidateFields(FeatureViewModel viewModel)
    {
        var model = viewModel as OemTraceabilityViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, FeatureOemTraceabilityViewModelValues.FeatureName));
        }

        // An invalid model is left untouched, and no format-specific validation runs for it.
        if (model.IsValid)
        {
            // Reset Gtin to default if not provided
            model.Gtin.Value = NormalizeGtin(model.Gtin);
            // The Ok status set here is provisional; ValidateViewModel below can set it to Invalid
            // again.
            model.Gtin.Status = ParameterStatus.Ok;
            model.Gtin.StatusMessage = string.Empty;

            if (model.HasUseDeviceUid)
            {
                // The identification number is normalized only when the device UID is used or a
                // value was entered, so an empty entry without the UID stays empty here.
                if (model.UseDeviceUid.Value || !string.IsNullOrEmpty(model.IdentificationNumber.Value))
                {
                    model.IdentificationNumber.Value = NormalizeIdentificationNumber(model.IdentificationNumber);
                }

                model.IdentificationNumber.Status = ParameterStatus.Ok;
                model.IdentificationNumber.StatusMessage = string.Empty;
            }

            // With the dynamic date indicator on, any earlier error on the manufacture date is
            // cleared.
            if (model.UseDynamicDateIndicator.Value)
            {
                model.LuminaireDateOfManufacture.Status = ParameterStatus.Ok;
                model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
            }

            // validate corresponding fields
            ValidateViewModel(model);
        }
    }
    #endregion
}
