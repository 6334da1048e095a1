/*
 * Names the energy meter feature, using the class name as id, long name and short name, with one
 * Values key.
 */
using Utility;


namespace Utility
{
    public class DiiAEnergyMeter : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiAEnergyMeter";
        public string LongName => "DiiAEnergyMeter";
        public string ShortName => "DiiAEnergyMeter";
        public string Values => "Values";
    }
}
