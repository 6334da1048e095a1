/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagVout", with a Values
 * key and the shared display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsLedSubset2 : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagVout";
        public string LongName => "DiagVout";
        public string ShortName => "DiagVout";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
