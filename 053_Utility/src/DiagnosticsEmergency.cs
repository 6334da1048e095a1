/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagEmergency", with a
 * Values key and the display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsEmergency : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagEmergency";
        public string LongName => "DiagEmergency";
        public string ShortName => "DiagEmergency";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
