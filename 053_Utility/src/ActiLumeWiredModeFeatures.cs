/*
 * Supplies constant key strings for the wired variant of the mode-settings feature group,
 * including an extension identifier, dwell time, daylight regulation cutoff and a per-group
 * presence switch-on level key. It also maps numeric mode codes to display names. Codes 0 through
 * 23 get the same labels as in the other switch-based mode lookup, codes 24 through 114 share one
 * label, and every other code throws.
 */
using System;

namespace Utility
{
    public class ActiLumeWiredModeFeatures: BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "LnVeModeFeatures"; }
        }

        /// <summary>
        /// This second identifier sits beside FeatureId; neither of the other mode classes has one.
        /// </summary>
        public string FeatureIdExtension {
            get { return "LNVEModeFeaturesExtensions"; }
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

        public string LightStatusOnPowerUp {
            get { return "LnVeLightStatusOnPowerUp"; }
        }

        public string BackgroundLevel {
            get { return "LnVeBackgroundLevel"; }
        }

        public string DwellTime {
            get { return "LnVeDwellTime"; }
        }

        public string CalibratedSetpoint {
            get { return "LnVeCalibratedSetpoint"; }
        }

        public string DaylightRegulationCutoff {
            get { return "LnVeDaylightRegulationCutoff"; }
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

        public string GroupLocalOccupancySwitchOnLevel {
            get { return "LnVeModeGroupPresenceSwitchOnLevel"; }
        }

        public string GroupBasedLinking {
            get { return "LnVeModeGroupLinkEnable"; }
        }

        public string ModeBasedLinking {
            get { return "LnVeModeBasedLinking"; }
        }

        public string GraceTimer {
            get { return "LnVeGraceTimer"; }
        }

        public string GraceFading {
            get { return "LnVeGraceFading"; }
        }

        public string RetentionTime {
            get { return "LnVeLightRetentionTime"; }
        }

        /// <summary>
        /// Looks up a label in two stages: an exact switch case for codes 0 to 23, then a range
        /// test in the default branch. For example, 5 yields Event Based - Private Office and 60
        /// yields Scene size.
        /// </summary>
        public string GetActiLumeWiredModeName(int mode) {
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
                case 17: return "Linked";
                case 18: return "Locked Occupied";
                case 19: return "Locked Unoccupied";
                case 20: return "Event Based - Commercial Kitchen";
                case 21: return "Event Based - Mech/Elec Room";
                case 22: return "Event Based - Parking Garage";
                case 23: return "Always Off";
                default:
                    // The lower bound is exclusive and the upper one inclusive, so 24 and 114 pass
                    // while 115 fails. Every code in this band returns the same Scene size string,
                    // so the label alone does not say which code was given.
                    if (mode > 23 && mode <= 114) {
                        return "Scene size";
                    }
                    else {
                        // Reached for negative codes and for codes above 114; the
                        // ArgumentException carries no message or parameter name.
                        throw new ArgumentException();
                    }
            }
        }
    }
}
