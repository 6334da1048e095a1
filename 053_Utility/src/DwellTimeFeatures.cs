/*
 * Names the dwell time feature, id "DwellTime" with the spaced names "Dwell Time", and Active,
 * Values and Enabled keys. Only Active has a display name method.
 */
using Utility;


namespace Utility
{
    public class DwellTimeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DwellTime";
        public string LongName => "Dwell Time";
        public string ShortName => "Dwell Time";
        public string Active => "Active";
        public string Values => "Values";
        public string Enabled => "Enabled";

        public string GetActiveDisplayLongName() => "Active";
    }
}
