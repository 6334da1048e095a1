/*
 * Builds fixed option lists, each a Dictionary that maps an integer key taken from
 * ConstantTable.arr to a display label. Most labels are fetched by numeric id through
 * ResourceStrings.GetString, the light status labels are literal English words, and the background
 * level labels are computed in a loop. The properties share no state, and every getter allocates a
 * new dictionary, so a caller may change the one it receives without affecting later reads.
 */
using System.Collections.Generic;
using System.Globalization;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Nothing is cached, so each property read pays again for building its list and for every
    /// string lookup in it.
    /// </summary>
    public static class ActiLumeModeViewModelDefaults
    {
        // Holds the timer options.
        public static Dictionary<int, string> HoldTimerValues
        {
            get
            {
                // Keys come from ConstantTable.arr calls rather than literals. If two of these
                // calls yielded the same value, the collection initializer's Add would throw
                // ArgumentException when the property is read.
                Dictionary<int, string> holdT = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20735) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20729) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20720) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20733) },
                    { ConstantTable.arr(8), ResourceStrings.GetString(20727) },
                    { ConstantTable.arr(7), ResourceStrings.GetString(20716) },
                    { ConstantTable.arr(10), ResourceStrings.GetString(20714) },
                    { ConstantTable.arr(9), ResourceStrings.GetString(20713) }
                };
                return holdT;
            }
        }

        // Prolong timer options
        public static Dictionary<int, string> ProlongTimerValues
        {
            get
            {
                // The first seven keys match HoldTimerValues, but the last entry uses arr(20)
                // where the hold list uses arr(9), so the two lists need not offer the same key
                // set.
                Dictionary<int, string> prolongT = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20711) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20508) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20505) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20495) },
                    { ConstantTable.arr(8), ResourceStrings.GetString(20488) },
                    { ConstantTable.arr(7), ResourceStrings.GetString(20707) },
                    { ConstantTable.arr(10), ResourceStrings.GetString(20709) },
                    { ConstantTable.arr(20), ResourceStrings.GetString(20499) },
                };
                return prolongT;
            }
        }

        // Smart timer values
        public static Dictionary<int, string> SmartTimerValues
        {
            get
            {
                // Only four entries, using the first four keys that the hold, prolong and grace
                // lists also start with.
                Dictionary<int, string> smartTimer = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20482) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20538) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20480) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20487) }
                };
                return smartTimer;
            }
        }

        // Grace Timer Values
        public static Dictionary<int, string> GraceTimerValues
        {
            get
            {
                // Six entries: the keys of HoldTimerValues without arr(10) and arr(9), each with
                // its own label id.
                Dictionary<int, string> graceTimer = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20529) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20522) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20543) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20536) },
                    { ConstantTable.arr(8), ResourceStrings.GetString(20530) },
                    { ConstantTable.arr(7), ResourceStrings.GetString(20535) }
                };
                return graceTimer;
            }
        }

        // Light Status Values
        public static Dictionary<int, string> LightStatusValues
        {
            get
            {
                // These labels are literal strings rather than GetString lookups, so they do not
                // go through ResourceStrings at all.
                Dictionary<int, string> lightStatus = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), "Automatic" },
                    { ConstantTable.arr(2), "Permanent" }
                };
                return lightStatus;
            }
        }

        // Background Levels
        public static Dictionary<int, string> BackgroundLevels
        {
            get
            {
                int i;
                // Starts with the single fixed arr(0) entry; the loop below appends the computed
                // levels after it.
                Dictionary<int, string> backgroundLevel = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), "None" }
                };
                // Starts at arr(2) and steps by arr(2) up to arr(9) inclusive, so the keys are
                // arr(2), 2·arr(2), 3·arr(2) and so on while they stay at or below arr(9). Any
                // loop key equal to arr(0) would make Add throw, because that key is already
                // present.
                for (i = ConstantTable.arr(2); i <= ConstantTable.arr(9); i += ConstantTable.arr(2))
                {
                    // The label is the key multiplied by arr(13), formatted with the invariant
                    // culture so the text does not vary with the thread's culture; a key k is
                    // stored as k → (k·arr(13)) as a string.
                    backgroundLevel.Add(
                        i,
                        (i * ConstantTable.arr(13)).ToString(CultureInfo.InvariantCulture));
                }

                return backgroundLevel;
            }
        }

        /// <summary>
        /// Eight entries with the same keys, in the same order, as HoldTimerValues, each labelled
        /// from its own resource id.
        /// </summary>
        public static Dictionary<int, string> RetentionTimes
        {
            get
            {
                Dictionary<int, string> retentionTime = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20557) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20566) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20547) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20563) },
                    { ConstantTable.arr(8), ResourceStrings.GetString(20550) },
                    { ConstantTable.arr(7), ResourceStrings.GetString(20565) },
                    { ConstantTable.arr(10), ResourceStrings.GetString(20549) },
                    { ConstantTable.arr(9), ResourceStrings.GetString(20553) }
                };
                return retentionTime;
            }
        }

        // Linking Options
        public static Dictionary<int, string> LinkingOptions
        {
            get
            {
                // Three entries keyed arr(0), arr(2) and arr(4), the same key set that
                // OccupancyModes uses.
                Dictionary<int, string> linkingOption = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20590) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20601) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20894) }
                };
                return linkingOption;
            }
        }

        // Occupancy modes
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                // Same three keys as LinkingOptions, with different label ids.
                Dictionary<int, string> occupancyModes = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20881) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20868) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20905) }
                };
                return occupancyModes;
            }
        }

        // Daylight Regulation Offsets
        public static Dictionary<int, string> DaylightRegulationOffsets
        {
            get
            {
                // Eight entries with the same keys, in the same order, as HoldTimerValues and
                // RetentionTimes.
                Dictionary<int, string> daylightRegulationOffset = new Dictionary<int, string>
                {
                    { ConstantTable.arr(0), ResourceStrings.GetString(20934) },
                    { ConstantTable.arr(2), ResourceStrings.GetString(20938) },
                    { ConstantTable.arr(4), ResourceStrings.GetString(20944) },
                    { ConstantTable.arr(5), ResourceStrings.GetString(20931) },
                    { ConstantTable.arr(8), ResourceStrings.GetString(20937) },
                    { ConstantTable.arr(7), ResourceStrings.GetString(20940) },
                    { ConstantTable.arr(10), ResourceStrings.GetString(20951) },
                    { ConstantTable.arr(9), ResourceStrings.GetString(20932) }
                };

                // Like every other property here, this returns a newly built instance on each
                // read.
                return daylightRegulationOffset;
            }
        }
    }
}
