/*
 * Maps the occupancy mode values 0, 1 and 2 to display strings, building a new dictionary on every
 * access.
 */
using System.Collections.Generic;

namespace FeatureOccupancyDaylight
{
    public static class OccupancyDaylightViewModelDefaults
    {
        public static Dictionary<byte, string> OccupancyModes { get { return new Dictionary<byte, string> { { 2, Strings.OccupancyModeTextKey2 }, { 0, Strings.OccupancyModeTextKey0 }, { 1, Strings.OccupancyModeTextKey1 } }; } }
    }
}
