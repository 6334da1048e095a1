#region

using FeatureDiagnostics;

#endregion

/// <summary>
/// Base for formatting diagnostics values for display
/// </summary>
internal abstract class DiagnosticsValueFormatterBase
{
    #region Internal Methods

    /// <summary>
    /// formats a time diagnostics value
    /// </summary>
    internal abstract string FormatTimeValue(TimeDiagnosticsValue value);

    /// <summary>
    /// formats a single diagnostics value
    /// </summary>
    internal abstract string FormatSingleValue(SingleDiagnosticsValue value);

    /// <summary>
    /// formats a bit diagnostics value
    /// </summary>
    internal abstract string FormatBitValue(BitDiagnosticsValue value);

    #endregion
}
