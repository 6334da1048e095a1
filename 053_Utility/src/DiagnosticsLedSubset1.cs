/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagVln", with a Values
 * key and the shared display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsLedSubset1 : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagVln";
        public string LongName => "DiagVln";
        public string ShortName => "DiagVln";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
