/*
 * Provides three fixed lookup tables that map integer option codes to the label text shown for
 * that code. Each property getter builds and fills a new dictionary on every access, so a caller
 * that changes the returned dictionary does not affect later reads. In every table the keys run
 * contiguously from zero.
 */
using System;
using System.Collections.Generic;

namespace FeatureDali207MC
{
    /// <summary>
    /// This class is used to create and store the ViewModelOptions(names for the entrys) for comboboxes in the advanced configuration view.
    /// </summary>
    public static class Dali207MCViewModelDefaults
    {

        /// <summary>
        /// Holds 28 entries keyed 0 through 27. Some labels repeat, such as "…" at keys 6, 10 and
        /// 11, so looking up a key by its label text is not unique.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so any new entry
                // needs an unused key.
                var values = new Dictionary<int, string>();
                values.Add(0, "0 s");
                values.Add(1, "Enum list empty");
                values.Add(2, "20 min");

                values.Add(3, "FF 1 per s");
                values.Add(4, "Enum list");
                values.Add(5, "10 s");

                values.Add(6, "…");
                values.Add(7, "Saatchi");
                values.Add(8, "5 min");

                values.Add(9, "15 min");
                values.Add(10, "…");
                values.Add(11, "…");

                values.Add(12, "Fade time 0");
                values.Add(13, "Fade time 120 ms");
                values.Add(14, "LS 8,5 per s");

                values.Add(15, "LS 9,5 per s");
                values.Add(16, "Dim curve absolute");
                values.Add(17, "Dim curve 1,8 log");

                values.Add(18, "45 min");
                values.Add(19, "1 h 30 min");
                values.Add(20, "Fade time 250 ms");

                values.Add(21, "Fade time 320 ms");
                values.Add(22, "Fade time 160 ms");
                values.Add(23, "Fade time 240 ms");

                values.Add(24, "LS 1 per s");
                values.Add(25, "LS 2,5 per s");
                values.Add(26, "FF 3,5 per s");
                values.Add(27, "FF 5 per s");
                return values;
            }
        }

        public static Dictionary<int, string> DimmingCurveConfigurations
        {
            get
            {
                var values = new Dictionary<int, string>();
                // Only codes 0 and 1 have labels here; any other code is missing from the
                // dictionary.
                values.Add(0, "Dim curve absolute");
                values.Add(1, "Dim curve 1,8 log");

                return values;
            }
        }

        public static Dictionary<int, string> ChannelConfigurations
        {
            get
            {
                var values = new Dictionary<int, string>();
                // Only codes 0 and 1 have labels here, the same range as the dimming curve table.
                values.Add(0, "Enum list empty");
                values.Add(1, "Enum list");
                return values;
            }
        }
    }
}
