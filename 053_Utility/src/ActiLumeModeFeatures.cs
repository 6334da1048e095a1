/*
 * Supplies constant key strings for a mode-settings feature group, split into general mode values
 * and per-group values, and maps numeric mode codes to display names. The key getters return
 * literals and share no state. The name lookup is a plain switch over codes 0 through 23 and
 * rejects every other code with an exception.
 */
using System;

namespace Utility
{
    public class ActiLumeModeFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// The wired and wireless mode-feature classes return this same identifier string.
        /// </summary>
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

        public string SmartTimer {
            get { return "LnVeSmartTimer"; }
        }

        public string GraceTimer {
            get { return "LnVeGraceTimer"; }
        }

        public string GraceFading {
            get { return "LnVeGraceFading"; }
        }

        public string LightStatusOnPowerUp {
            get { return "LnVeLightStatusOnPowerUp"; }
        }

        public string ProlongTimeBackgroundLevel {
            get { return "LnVeProlongTimeBackgroundLevel"; }
        }

        public string RetentionTime {
            get { return "LnVeLightRetentionTime"; }
        }

        public string GroupOccupancyMode {
            get { return "LnVeModeGroupOccupancy"; }
        }

        public string GroupDaylightOverride {
            get { return "LnVeModeGroupDaylightOverride"; }
        }

        public string GroupDaylightSwitching {
            get { return "LnVeModeGroupDaylightSwitching"; }
        }

        public string GroupDaylightRegulation {
            get { return "LnVeModeGroupDaylightRegulation"; }
        }

        public string GroupDaylightOffset {
            get { return "LnVeModeGroupDaylightOffset"; }
        }

        public string GroupActivateDaylightRegulation {
            get { return "LnVeModeGroupActivateDaylightRegulation"; }
        }

        public string ModeBasedLinking {
            get { return "LnVeModeBasedLinking"; }
        }

        public string GroupBasedLinking {
            get { return "LnVeModeGroupLinkEnable"; }
        }

        /// <summary>
        /// Turns a mode code into its display label by direct case match with no offset, so code 0
        /// gives Disable and code 17 gives Linked. Codes 1 to 16 and 20 to 22 are event-based
        /// presets, 18 and 19 are locked states, and 23 is Always Off.
        /// </summary>
        public string GetActiLumeModeName(int mode) {
            switch (mode) {
                
                case 0: return "Disable";
                case 1: return "Event Based - Level";
                case 2: return "Event Based - Background";
                case 3: return "Event Based - High Bay";
                case 4: return "Event Based - Open Space";
                case 5: return "Event Based - Private Office";
                case 6: return "Event Based - Hallway";
                case 7: return "Event Based - Restroom";
                case 8: return "Event Based - Breakroom";
                case 9: return "Event Based - Storage";
                case 10: return "Event Based - Lobby";
                case 11: return "Event Based - Conference Room";
                case 12: return "Event Based - Classroom";
                case 13: return "Event Based - Library";
                case 14: return "Event Based - Laboratory";
                case 15: return "Event Based - Outdoor Path";
                case 16: return "Event Based - Outdoor Garden";
                // Linked and the two locked states sit between the event-based presets, so the
                // event-based codes do not form one contiguous run.
                case 17: return "Linked";
                case 18: return "Locked Occupied";
                case 19: return "Locked Unoccupied";
                case 20: return "Event Based - Commercial Kitchen";
                case 21: return "Event Based - Mech/Elec Room";
                case 22: return "Event Based - Parking Garage";
                case 23: return "Always Off";
                // Negative codes and codes from 24 upward, such as 24 or 114, land here and throw
                // an ArgumentException with no message, so a caller showing an unknown mode has to
                // check or catch first.
                default:
                    throw new ArgumentException();
            }
        }
    }
}
