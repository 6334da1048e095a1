/*
 * Names a diagnostics feature whose id, long name and short name are all "DiagPout", with a Values
 * key and the shared display name "Led Diagnostics".
 */
using Utility;

namespace Utility
{
    public class DiagnosticsLedSubset4 : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagPout";
        public string LongName => "DiagPout";
        public string ShortName => "DiagPout";
        public string Values => "Values";

        public string GetLedDiagnosticsDisplayLongName() => "Led Diagnostics";
    }
}
