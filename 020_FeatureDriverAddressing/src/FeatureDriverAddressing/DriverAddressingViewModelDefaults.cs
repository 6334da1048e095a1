/*
 * Each property builds a new dictionary on every read. Group size 0 shows as Off, sizes 2 to 7
 * show as their numbers, and 0 alone maps to Disabled.
 */
using System.Collections.Generic;

namespace FeatureDriverAddressing
{
    public static class DriverAddressingViewModelDefaults
    {
        public static Dictionary<int, string> GroupSize => new Dictionary<int, string>
        {
            {0,"Off"},
            {2,"2"},
            {3,"3"},
            {4,"4"},
            {5,"5"},
            {6,"6"},
            {7,"7"}
        };


        public static Dictionary<int, string> DisabledDefaults => new Dictionary<int, string>() { { 0, "Disabled" }};
    }
}
