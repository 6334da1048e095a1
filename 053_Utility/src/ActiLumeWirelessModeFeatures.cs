/*
 * Supplies constant key strings for the wireless variant of the mode-settings feature group and
 * converts wireless mode codes to display names. Unlike the two switch-based mode lookups, codes
 * here start at 2, and labels come from an array that is rebuilt on every call.
 */
using System;

namespace Utility
{
    public class ActiLumeWirelessModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "LnVeModeFeatures"; }
        }

        public string GeneralValues {
            get { return "LNVEModesValues"; }
        }

        public string GroupValues {
            get { return "LnVeModesGroups"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "Name"; }
        }

        public string HoldTimer {
            get { return "LnVeHoldTimer"; }
        }

        public string ProlongTimer {
            get { return "LnVeProlongTimer"; }
        }

        public string LightStatusOnPowerUp {
            get { return "LnVeLightStatusOnPowerUp"; }
        }

        public string ProlongTimeBackgroundLevel {
            get { return "LnVeProlongTimeBackgroundLevel"; }
        }

        public string GroupOccupancyMode {
            get { return "LnVeModeGroupOccupancy"; }
        }

        public string RetentionTime {
            get { return "LnVeLightRetentionTime"; }
        }

        public string CalibratedSetpoint {
            get { return "LnVeCalibratedSetpoint"; }
        }

        /// <summary>
        /// Fills slots 0 to 23 of a 48-slot array. Slots 2 and 3 hold High Bay and Background, the
        /// reverse of their order in the switch-based lookups.
        /// </summary>
        public string GetActiLumeWirelessModeName(int mode) {
            string[] modes = new string[48];
            modes[0] = "Disable";
            modes[1] = "Event Based - Level";
            modes[2] = "Event Based - High Bay";
            modes[3] = "Event Based - Background";
            modes[4] = "Event Based - Open Space";
            modes[5] = "Event Based - Private Office";
            modes[6] = "Event Based - Hallway";
            modes[7] = "Event Based - Restroom";
            modes[8] = "Event Based - Breakroom";
            modes[9] = "Event Based - Storage";
            modes[10] = "Event Based - Lobby";
            modes[11] = "Event Based - Conference Room";
            modes[12] = "Event Based - Classroom";
            modes[13] = "Event Based - Library";
            modes[14] = "Event Based - Laboratory";
            modes[15] = "Event Based - Outdoor Path";
            modes[16] = "Event Based - Outdoor Garden";
            modes[17] = "Linked";
            modes[18] = "Locked Occupied";
            modes[19] = "Locked Unoccupied";
            modes[20] = "Event Based - Commercial Kitchen";
            modes[21] = "Event Based - Mech/Elec Room";
            modes[22] = "Event Based - Parking Garage";
            modes[23] = "Always Off";

            // Codes below 2 or above 114 throw an ArgumentException; the lower bound matches the
            // offset of two used for indexing below.
            if (mode < 2 || mode > 114) {
                throw new ArgumentException();
            }
            else if (mode >= 49) {
                // Every code from 49 to 114 maps to Locked On without reading the array.
                return "Locked On";
            }
            else {
                // Subtracts 2 to index the array, so code 2 gives Disable, 19 gives Linked and 25
                // gives Always Off. Codes reaching this branch are at most 48, so the index stays
                // at or below 46, inside the array.
                return modes[mode-2];
            }
        }
    }
}
