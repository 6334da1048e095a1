/*
 * Supplies constant key strings for the wireless variant of the general-settings feature group. It
 * shares the identifier and common keys with the other variants and adds burn-in, setpoint
 * correction factor and occupancy mode override keys.
 */
namespace Utility
{
    public class ActiLumeWirelessGeneralFeatures: BaseFeatures, IFeatures
    {
        /// <summary>
        /// This is the same string as the wired and base general-feature identifiers.
        /// </summary>
        public string FeatureId {
            get { return "LnVeAdditionalGeneralFeatures"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "Name"; }
        }

        public string Region {
            get { return "LnVeGlobalSettings"; }
        }

        public string Mode {
            get { return "LnVeModeSetting"; }
        }

        public string CalibratedSetpoint {
            get { return "LnVeCalibratedSetpoint"; }
        }

        public string IrChannel {
            get { return "LnVeAdditionalIrChannel"; }
        }

        public string BurnIn {
            get { return "LnVeBurnIn"; }
        }

        public string SetpointCorrectionFactor {
            get { return "LnVeSetpointCorrectionFactor"; }
        }

        public string OccupancyModeOverride {
            get { return "LnVeOccupancyModeOverride"; }
        }
    }
}
