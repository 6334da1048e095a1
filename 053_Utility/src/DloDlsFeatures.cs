/*
 * Names the DLO / DLS feature, with id "DLO", and Values, Override and Switching keys. Only
 * Switching has a display name method.
 */
using Utility;

namespace Utility
{
    public class DloDlsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DLO";
        public string LongName => "DLO / DLS";
        public string ShortName => "DLO / DLS";
        public string Values => "Values";
        public string Override => "Override";
        public string Switching => "Switching";

        public string GetSwitchingDisplayLongName() => "Switching";
    }
}
