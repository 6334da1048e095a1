/*
 * Names the DALI power supply feature, id "Dali", with a single Enabled key and no values key or
 * display names.
 */
using Utility;

namespace Utility
{
    public class DaliPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string Enabled => "Enabled";
        public string FeatureId => "Dali";
        public string LongName => "DALI Power Supply";
        public string ShortName => "DALI";
    }
}
