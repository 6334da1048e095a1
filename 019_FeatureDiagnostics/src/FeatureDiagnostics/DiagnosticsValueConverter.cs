/*
 * Turns time, single and bit diagnostics values into display strings. Each method asks the factory
 * for a formatter built from the given specification and hands the value to the matching format
 * method. No formatter is kept between calls.
 */
using FileHandler;
using Utility;

namespace FeatureDiagnostics
{
    public static class DiagnosticsValueConverter
    {
        public static string ConvertTimeDiagnosticsValueToDisplayValue(TimeDiagnosticsValue value,
            DiagnosticsValueSpecification spec)
        {
            // A new formatter is created on every call, so each conversion uses the specification
            // passed with it.
            var displayFormatProvider = DiagnosticsValueFormatterFactory.CreateFormatter(spec);
            return displayFormatProvider.FormatTimeValue(value);
        }

        public static string ConvertSingleDiagnosticsValueToDisplayValue(SingleDiagnosticsValue value,
            DiagnosticsValueSpecification spec)
        {
            var displayFormatProvider = DiagnosticsValueFormatterFactory.CreateFormatter(spec);
            return displayFormatProvider.FormatSingleValue(value);
        }

        public static string ConvertBitDiagnosticsValueToDisplayValue(BitDiagnosticsValue value,
            DiagnosticsValueSpecification spec)
        {
            var displayFormatProvider = DiagnosticsValueFormatterFactory.CreateFormatter(spec);
            return displayFormatProvider.FormatBitValue(value);
        }
    }
}
