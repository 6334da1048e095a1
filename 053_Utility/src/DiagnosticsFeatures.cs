/*
 * Names the diagnostics feature, returning "Diagnostics" as id, long name, short name and display
 * name, with no parameter keys.
 */
using Utility;

namespace Utility
{
    public class DiagnosticsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Diagnostics";
        public string LongName => "Diagnostics";
        public string ShortName => "Diagnostics";

        public string GetDiagnosticsDisplayLongName() => "Diagnostics";
    }
}
