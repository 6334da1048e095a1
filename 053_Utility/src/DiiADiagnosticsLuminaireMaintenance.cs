/*
 * Names the luminaire maintenance diagnostics feature, using the class name as id, long name and
 * short name. Besides Values, it gives three parameter keys for rated useful life, reference
 * temperature and rated starts, each key being the same text as its property name.
 */
using Utility;

namespace Utility
{
    public class DiiADiagnosticsLuminaireMaintenance : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiADiagnosticsLuminaireMaintenance";
        public string LongName => "DiiADiagnosticsLuminaireMaintenance";
        public string ShortName => "DiiADiagnosticsLuminaireMaintenance";
        public string Values => "Values";
        public string RatedMedianUsefulLifeOfLuminaire => "RatedMedianUsefulLifeOfLuminaire";
        public string InternalControlGearReferenceTemperature => "InternalControlGearReferenceTemperature";
        public string RatedMedianUsefulLightSourceStarts => "RatedMedianUsefulLightSourceStarts";
    }
}
