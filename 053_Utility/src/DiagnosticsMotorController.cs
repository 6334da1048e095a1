/*
 * Names a diagnostics feature with "DiagMC" as id, long name and short name, and a single Values
 * key.
 */
using Utility;

namespace Utility
{
    public class DiagnosticsMotorController : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiagMC";
        public string LongName => "DiagMC";
        public string ShortName => "DiagMC";
        public string Values => "Values";
    }
}
