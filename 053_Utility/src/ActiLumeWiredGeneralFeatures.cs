/*
 * Supplies constant key strings for the wired variant of the general-settings feature group.
 * Besides the region, mode, IR channel, occupancy sharing and setpoint keys, it adds local
 * daylight and presence sensing, presence sensitivity, DALI occupancy reporting and a set of
 * night-mode keys with their own values key.
 */
namespace Utility
{
    public class ActiLumeWiredGeneralFeatures: BaseFeatures, IFeatures
    {
        public string FeatureId {
            // This identifier string is the same as in the other general-feature classes; only the
            // set of key properties differs between them.
            get { return "LnVeAdditionalGeneralFeatures"; }
        }

        public string Values {
            get { return "Values"; }
        }

        /// <summary>
        /// This is a second values key alongside Values; the three night-mode keys below share its
        /// LnVeNm prefix.
        /// </summary>
        public string NightModeValues {
            get { return "LnVeNmValues"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "Name"; }
        }

        public string Configuration {
            get { return "LnVeConfiguration"; }
        }

        public string Mode {
            get { return "LnVeModeSetting"; }
        }

        public string IrChannel {
            get { return "LnVeAdditionalIrChannel"; }
        }

        public string Region {
            get { return "LnVeGlobalSettings"; }
        }

        public string OccupancySharing {
            get { return "LnVeOccupancySharing"; }
        }

        public string LocalDaylightSensing {
            get { return "LnVeLocalDaylightSensing"; }
        }

        public string LocalPresenceSensing {
            get { return "LnVeLocalPresenceSensing"; }
        }

        public string PresenceSensorSensitivity {
            get { return "LnVePresenceSensorSensitivity"; }
        }

        public string CalibratedSetpoint {
            get { return "LnVeCalibratedSetpoint"; }
        }

        public string NightModeHoldTime {
            get { return "LnVeNmHoldTimer"; }
        }

        public string NightModeBackgroundLevel {
            get { return "LnVeNmBackgroundLevel"; }
        }

        public string NightModeProlongTime {
            get { return "LnVeNmProlongTimer"; }
        }

        public string SendHvacMessages {
            get { return "LnVeSendHvacMessages"; }
        }

        public string DaliOccupancyReporting {
            get { return "LnVeDaliOccupancyReporting"; }
        }
    }
}
