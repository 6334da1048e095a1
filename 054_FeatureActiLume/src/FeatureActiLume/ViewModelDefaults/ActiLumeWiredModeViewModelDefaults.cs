/*
 * Holds the ranges and option lists for a view model's mode settings. Numeric settings come as
 * Min/Max pairs read from ConstantTable.arr on every access, with every minimum at index 0. Choice
 * settings come as dictionaries from a value to a ResourceStrings text. Each dictionary is rebuilt
 * on every read, so no caller sees another's edits.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeWiredModeViewModelDefaults
    {
        /// <summary>
        /// The hold and smart timers share their maximum at index 22, while the prolong timer uses
        /// index 23, so the two limits can differ.
        /// </summary>
        public static int MinHoldTimer { get => ConstantTable.arr(0); }
        public static int MaxHoldTimer { get => ConstantTable.arr(22); }

        public static int MinProlongTimer { get => ConstantTable.arr(0); }
        public static int MaxProlongTimer { get => ConstantTable.arr(23); }

        public static int MinSmartTimer { get => ConstantTable.arr(0); }
        public static int MaxSmartTimer { get => ConstantTable.arr(22); }

        public static Dictionary<int, string> LightStatusValues { get =>
            new Dictionary<int, string>
            {
                { ConstantTable.arr(0), ResourceStrings.GetString(22025) },
                { ConstantTable.arr(2), ResourceStrings.GetString(22020) },
            };}

        public static int MinBackgroundLevel { get => ConstantTable.arr(0); }
        public static int MaxBackgroundLevel { get => ConstantTable.arr(21); }

        public static int MinDwellTime { get => ConstantTable.arr(0); }
        public static int MaxDwellTime { get => ConstantTable.arr(17); }

        /// <summary>
        /// Same indices as the calibrated setpoint bounds in ActiLumeWiredGeneralViewModelDefaults,
        /// but kept as a separate copy, so the two stay equal only while both are edited together.
        /// </summary>
        public static int MinCalibratedSetpoint { get => ConstantTable.arr(0); }
        public static int MaxCalibratedSetpoint { get => ConstantTable.arr(19); }

        /// <summary>
        /// Both bounds are cast from int; in the default unchecked context the cast keeps only the
        /// low 8 bits, so a table value above 255 would wrap rather than fail.
        /// </summary>
        public static byte MinDaylightRegulationCutoff { get => (byte)ConstantTable.arr(0); }
        public static byte MaxDaylightRegulationCutoff { get => (byte)ConstantTable.arr(24); }

        /// <summary>
        /// Same keys as the general OccupancyModes, but the texts come from other resource ids, so
        /// one value can carry a different label here.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22055) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22066) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22090) }
        };}

        /// <summary>
        /// As with every list here, the initializer calls Add, so duplicate keys make the getter
        /// throw ArgumentException on first read.
        /// </summary>
        public static Dictionary<int, string> GraceTimerValues { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22141) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22134) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22132) },
            { ConstantTable.arr(5), ResourceStrings.GetString(22131) },
            { ConstantTable.arr(8), ResourceStrings.GetString(22123) },
            { ConstantTable.arr(7), ResourceStrings.GetString(22126) }
        };}

        public static Dictionary<int, string> RetentionTimes { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22112) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22425) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22125) },
            { ConstantTable.arr(5), ResourceStrings.GetString(22426) },
            { ConstantTable.arr(8), ResourceStrings.GetString(22416) },
            { ConstantTable.arr(7), ResourceStrings.GetString(22423) },
            { ConstantTable.arr(10), ResourceStrings.GetString(22428) },
            { ConstantTable.arr(9), ResourceStrings.GetString(22118) }
        };}

        public static Dictionary<int, string> DaylightRegulationOffsets { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22400) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22456) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22463) },
            { ConstantTable.arr(5), ResourceStrings.GetString(22413) },
            { ConstantTable.arr(8), ResourceStrings.GetString(22405) },
            { ConstantTable.arr(7), ResourceStrings.GetString(22406) },
            { ConstantTable.arr(10), ResourceStrings.GetString(22411) },
            { ConstantTable.arr(9), ResourceStrings.GetString(22414) }
        };}

        public static Dictionary<int, string> LinkingOptions { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22435) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22450) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22483) }
        };}

        /// <summary>
        /// The switch-on level shares its maximum at index 21 with the background level, so both
        /// read the same upper limit.
        /// </summary>
        public static int MinSwitchOnLevel { get => ConstantTable.arr(0); }
        public static int MaxSwitchOnLevel { get => ConstantTable.arr(21); }
    }
}
