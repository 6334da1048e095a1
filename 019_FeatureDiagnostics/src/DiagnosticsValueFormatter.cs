#region

using System;
using System.Globalization;
using FeatureDiagnostics;

#endregion

/// <summary>
/// Formats diagnostics values for display
/// </summary>
internal class DiagnosticsValueFormatter : DiagnosticsValueFormatterBase
{
    #region Internal Methods

    /// <summary>
    /// formats a time value as hours, minutes and seconds
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    internal override string FormatTimeValue(TimeDiagnosticsValue value)
    {
        // A missing reading returns the placeholder text instead of a time.
        uint? driverValue = value.DriverValue;
        if (!driverValue.HasValue)
        {
            return Strings.LocalizedText7;
        }

        TimeSpan time = TimeSpan.FromSeconds(driverValue.Value);
        // Hours are not wrapped at 24. For example, 90061 s gives 25 h, 1 min and 1 s.
        return string.Format(Strings.LocalizedText9, (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// formats a single value with its display unit
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    internal override string FormatSingleValue(SingleDiagnosticsValue value)
    {
        long? driverValue = value.DriverValue;
        if (!driverValue.HasValue)
        {
            return Strings.LocalizedText7;
        }

        // Invariant culture keeps the digits free of locale grouping. Concatenating with "" adds
        // nothing, so the unit follows the number with no separator.
        string text = driverValue.Value.ToString(CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(value.DisplayUnit))
        {
            text = text + "" + value.DisplayUnit;
        }

        return text;
    }

    /// <summary>
    /// formats a bit value
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    internal override string FormatBitValue(BitDiagnosticsValue value)
    {
        // False maps to one localized text and true to another.
        if (!value.DriverValue)
        {
            return Strings.LocalizedText6;
        }

        return Strings.LocalizedText10;
    }

    #endregion
}
