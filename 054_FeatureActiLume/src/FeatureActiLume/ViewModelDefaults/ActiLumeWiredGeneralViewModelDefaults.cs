/*
 * Supplies the option lists and numeric bounds for the general settings of a view model, as static
 * read-only properties. Each list maps an integer value, read from ConstantTable.arr by index, to
 * a text fetched from ResourceStrings.GetString by numeric id. Every getter builds a new
 * dictionary on each read, so callers may edit the result freely, no state is shared and no call
 * order matters.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeWiredGeneralViewModelDefaults
    {
        /// <summary>
        /// The collection initializer calls Add, so if two ConstantTable.arr indices in one list
        /// ever yield the same value, that getter throws ArgumentException on first read; this
        /// holds for every list in this file.
        /// </summary>
        public static Dictionary<int, string> Configurations { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(20987) },
            { ConstantTable.arr(2), ResourceStrings.GetString(20969) },
            { ConstantTable.arr(4), ResourceStrings.GetString(20763) }
        };}

        /// <summary>
        /// Indices 8 and 7 appear in that order, as do 10 and 9 in later lists; the key is the
        /// returned value, not the index, so reordering entries does not change which text a value
        /// maps to.
        /// </summary>
        public static Dictionary<int, string> IrChannels { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(20767) },
            { ConstantTable.arr(2), ResourceStrings.GetString(20765) },
            { ConstantTable.arr(4), ResourceStrings.GetString(20755) },
            { ConstantTable.arr(5), ResourceStrings.GetString(20753) },
            { ConstantTable.arr(8), ResourceStrings.GetString(20759) },
            { ConstantTable.arr(7), ResourceStrings.GetString(20757) },
            { ConstantTable.arr(10), ResourceStrings.GetString(20747) }
        };}

        public static Dictionary<int, string> Regions { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(20745) },
            { ConstantTable.arr(2), ResourceStrings.GetString(20748) }
        };}

        public static Dictionary<int, string> OccupancyModes { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(20739) },
            { ConstantTable.arr(2), ResourceStrings.GetString(20794) },
            { ConstantTable.arr(4), ResourceStrings.GetString(20785) }
        };}

        public static Dictionary<int, string> PresenceSensorSensitivityValues { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(20781) },
            { ConstantTable.arr(4), ResourceStrings.GetString(20774) }
        };}

        /// <summary>
        /// These bounds are a separate copy of the identically built pair in
        /// ActiLumeWiredModeViewModelDefaults, so a change here does not carry over there.
        /// </summary>
        public static int MinCalibratedSetpoint { get => ConstantTable.arr(0); }
        public static int MaxCalibratedSetpoint { get => ConstantTable.arr(19); }

        /// <summary>
        /// Unlike its neighbours, this list has no entry for ConstantTable.arr(0), so indexing it
        /// with that value throws KeyNotFoundException; TryGetValue avoids that.
        /// </summary>
        public static Dictionary<int, string> NightModeHoldTimes { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(2), ResourceStrings.GetString(20826) },
            { ConstantTable.arr(4), ResourceStrings.GetString(20817) },
            { ConstantTable.arr(5), ResourceStrings.GetString(20815) },
            { ConstantTable.arr(8), ResourceStrings.GetString(20858) },
            { ConstantTable.arr(7), ResourceStrings.GetString(20849) },
            { ConstantTable.arr(10), ResourceStrings.GetString(20844) },
            { ConstantTable.arr(9), ResourceStrings.GetString(22171) },
            { ConstantTable.arr(11), ResourceStrings.GetString(22166) }
        };}

        public static Dictionary<int, string> NightModeBackgroundLevels { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22157) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22203) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22207) },
            { ConstantTable.arr(5), ResourceStrings.GetString(22195) },
            { ConstantTable.arr(8), ResourceStrings.GetString(22199) },
            { ConstantTable.arr(7), ResourceStrings.GetString(22187) },
            { ConstantTable.arr(10), ResourceStrings.GetString(22191) },
            { ConstantTable.arr(9), ResourceStrings.GetString(22179) }
        };}

        /// <summary>
        /// The last key comes from index 20, which no other list here uses, so this list's final
        /// value differs from NightModeBackgroundLevels as well as its texts.
        /// </summary>
        public static Dictionary<int, string> NightModeProlongTimes { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22183) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22236) },
            { ConstantTable.arr(4), ResourceStrings.GetString(22219) },
            { ConstantTable.arr(5), ResourceStrings.GetString(22214) },
            { ConstantTable.arr(8), ResourceStrings.GetString(22269) },
            { ConstantTable.arr(7), ResourceStrings.GetString(22248) },
            { ConstantTable.arr(10), ResourceStrings.GetString(22244) },
            { ConstantTable.arr(20), ResourceStrings.GetString(22032) }
        };}
    }
}
