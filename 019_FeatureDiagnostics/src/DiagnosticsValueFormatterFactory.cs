#region

using FeatureDiagnostics;

#endregion

/// <summary>
/// Creates the formatter that fits a diagnostics specification
/// </summary>
internal static class DiagnosticsValueFormatterFactory
{
    #region Internal Static Methods

    /// <summary>
    /// creates a formatter for the given specification
    /// </summary>
    /// <param name="spec"></param>
    /// <returns></returns>
    internal static DiagnosticsValueFormatterBase CreateFormatter(DiagnosticsValueSpecification spec)
    {
        // Only Generic gets its own formatter. Every other value, including an unset default,
        // falls back to DiagnosticsValueFormatter.
        if (spec == DiagnosticsValueSpecification.Generic)
        {
            return new GenericDiagnosticsValueFormatter();
        }

        return new DiagnosticsValueFormatter();
    }

    #endregion
}
