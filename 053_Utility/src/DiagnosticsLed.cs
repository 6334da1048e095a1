/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagAddressing", with a
 * Values key and the display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsLed : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagAddressing";
        public string LongName => "DiagAddressing";
        public string ShortName => "DiagAddressing";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
