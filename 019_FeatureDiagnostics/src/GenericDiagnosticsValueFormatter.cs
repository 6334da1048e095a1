#region

using System;
using System.Globalization;
using FeatureDiagnostics;

#endregion

/// <summary>
/// Formats the values of the generic (DiiA) specification for display. A value that is not
/// available shows the not-available text. A number is shifted down by its display offset,
/// divided by its scaling factor and shown with its number of decimal digits.
/// </summary>
internal class GenericDiagnosticsValueFormatter : DiagnosticsValueFormatter
{
    #region Internal Methods

    internal override string FormatTimeValue(TimeDiagnosticsValue value)
    {
        if (value.Availability != ValueAvailability.Valid)
        {
            return Strings.LocalizedText7;
        }

        return base.FormatTimeValue(value);
    }

    /// <summary>
    /// For example a reading of 2305 with scaling factor 10 and one decimal digit in volts gives
    /// "230.5V"; a reading of 65 with offset 40 in degrees gives "25" followed by the unit.
    /// </summary>
    internal override string FormatSingleValue(SingleDiagnosticsValue value)
    {
        // Some values hold their reading only as the typed value.
        long? reading = value.DriverValue ?? (value is IDiagnosticsValue typed ? Convert.ToInt64(typed.GetValueObject()) : (long?)null);
        if (value.Availability != ValueAvailability.Valid || !reading.HasValue)
        {
            return Strings.LocalizedText7;
        }

        decimal shown = (reading.Value - (value.DisplayValueOffset ?? 0)) / (decimal)(value.DisplayValueScalingFactor ?? 1);
        string text = shown.ToString("F" + (value.DisplayNumberOfDecimalDigits ?? 0), CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(value.DisplayUnit))
        {
            text = text + "" + value.DisplayUnit;
        }

        return text;
    }

    /// <summary>
    /// A typed value is set when it is not zero; otherwise the driver value decides.
    /// </summary>
    internal override string FormatBitValue(BitDiagnosticsValue value)
    {
        if (value.Availability != ValueAvailability.Valid)
        {
            return Strings.LocalizedText7;
        }

        bool isSet = value is IDiagnosticsValue typed ? Convert.ToInt64(typed.GetValueObject()) != 0 : value.DriverValue;
        return isSet ? Strings.LocalizedText10 : Strings.LocalizedText6;
    }

    #endregion
}
