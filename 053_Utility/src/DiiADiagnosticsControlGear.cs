/*
 * Names the control gear diagnostics feature, using the class name as id, long name and short
 * name, with one Values key.
 */
using Utility;


namespace Utility
{
    public class DiiADiagnosticsControlGear : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiADiagnosticsControlGear";
        public string LongName => "DiiADiagnosticsControlGear";
        public string ShortName => "DiiADiagnosticsControlGear";
        public string Values => "Values";
    }
}
