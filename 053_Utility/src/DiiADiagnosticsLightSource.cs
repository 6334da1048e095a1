/*
 * Names the light source diagnostics feature, using the class name as id, long name and short
 * name, with one Values key.
 */
using Utility;

namespace Utility
{
    public class DiiADiagnosticsLightSource : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiADiagnosticsLightSource";
        public string LongName => "DiiADiagnosticsLightSource";
        public string ShortName => "DiiADiagnosticsLightSource";
        public string Values => "Values";
    }
}
