/*
 * Supplies constant key strings for an auxiliary power supply feature: identifier, long and short
 * name, voltage and values keys, plus the fixed Aux Power Supply display label.
 */
namespace Utility
{
    public class AuxPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "AuxiliaryPowerSupply"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        public string AuxSupplyVoltage {
            get { return "AuxiliaryVoltageVoltage"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string GetAuxPowerSupplyDisplayLongName()
        {
            return "Aux Power Supply";
        }
    }
}
