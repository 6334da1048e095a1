/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagIout", with a Values
 * key and the shared display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsLedSubset3 : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagIout";
        public string LongName => "DiagIout";
        public string ShortName => "DiagIout";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
