/*
 * Names the DiiA diagnostics feature, using the class name as id, long name and short name, with
 * one Values key.
 */
using Utility;

namespace Utility
{
    public class DiiADiagnostics : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiADiagnostics";
        public string LongName => "DiiADiagnostics";
        public string ShortName => "DiiADiagnostics";
        public string Values => "Values";
    }
}
