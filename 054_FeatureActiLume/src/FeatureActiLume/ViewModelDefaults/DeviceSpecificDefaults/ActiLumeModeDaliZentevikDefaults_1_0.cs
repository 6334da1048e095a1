/*
 * Supplies fixed per-mode defaults for one device through IActiLumeModeDeviceSpecificDefaults, and
 * reads every number from ConstantTable.arr. The scalar timer getters ignore the mode argument.
 * The linking, daylight override, daylight switching and regulation offset getters each build a
 * new dictionary on every call, mapping a mode key to a per-group array, and then index it. No
 * state is kept between calls, and callers get new arrays each time. All four tables use the same
 * sixteen mode keys. The other interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of callers. The price is that every
    /// table lookup rebuilds its whole dictionary.
    /// </summary>
    public class ActiLumeModeDaliZentevikDefaults_1_0 : IActiLumeModeDeviceSpecificDefaults
    {
        /// <summary>
        /// Neither this getter nor the next three reads the mode parameter, so every mode gets the
        /// same hold, grace, retention and fading values.
        /// </summary>
        public int GetHoldTimer(int mode)
        {
            return ConstantTable.arr(5);
        }

        public int GetGraceTimer(int mode)
        {
            return ConstantTable.arr(4);
        }

        public int GetRetentionTime(int mode)
        {
            return ConstantTable.arr(2);
        }

        /// <summary>
        /// Turns ConstantTable.arr(2) into a flag by comparing it with zero. GetRetentionTime
        /// returns that same entry, so changing it moves both defaults together.
        /// </summary>
        public bool GetGraceFading(int mode)
        {
            return ConstantTable.arr(2) != 0;
        }

        /// <summary>
        /// Returns the linking array for a mode, and each array has ConstantTable.arr(4) slots. An
        /// entry added as a bare new array stays all zero. A filled entry sets slots arr(0) and
        /// arr(2), or only arr(2), to ConstantTable.arr(2).
        /// </summary>
        public int[] GetGroupBasedLinkingValues(int mode)
        {
            // Dictionary.Add throws ArgumentException on a repeated key. The ConstantTable entries
            // used as keys here must therefore all differ, and a new mode needs a key that is not
            // already in the list.
            Dictionary<int, int[]> d = new Dictionary<int, int[]>();
            int[] values;

            d.Add(ConstantTable.arr(2), new int[ConstantTable.arr(4)]);

            // values gets a new array before every fill. Reusing the previous array would make two
            // modes share one set of slots, and a later fill would overwrite it.
            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            d.Add(ConstantTable.arr(4), values);

            d.Add(ConstantTable.arr(5), new int[ConstantTable.arr(4)]);
            d.Add(ConstantTable.arr(8), new int[ConstantTable.arr(4)]);

            // This fill, which sets slots arr(0) and arr(2), is repeated for modes arr(4), arr(7),
            // arr(12), arr(13) and arr(15). Only arr(10) sets slot arr(2) alone.
            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            d.Add(ConstantTable.arr(7), values);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            // Example: for mode equal to ConstantTable.arr(10), the result is zero everywhere
            // except slot arr(2), which holds ConstantTable.arr(2).
            d.Add(ConstantTable.arr(10), values);

            d.Add(ConstantTable.arr(9), new int[ConstantTable.arr(4)]);
            d.Add(ConstantTable.arr(11), new int[ConstantTable.arr(4)]);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            d.Add(ConstantTable.arr(12), values);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            d.Add(ConstantTable.arr(13), values);

            d.Add(ConstantTable.arr(14), new int[ConstantTable.arr(4)]);

            values = new int[ConstantTable.arr(4)];
            values[ConstantTable.arr(0)] = ConstantTable.arr(2);
            values[ConstantTable.arr(2)] = ConstantTable.arr(2);
            d.Add(ConstantTable.arr(15), values);

            d.Add(ConstantTable.arr(3), new int[ConstantTable.arr(4)]);
            d.Add(ConstantTable.arr(16), new int[ConstantTable.arr(4)]);
            d.Add(ConstantTable.arr(17), new int[ConstantTable.arr(4)]);
            d.Add(ConstantTable.arr(18), new int[ConstantTable.arr(4)]);

            // A mode that is not one of the sixteen keys throws KeyNotFoundException. The returned
            // array is built fresh, so changes to it do not reach later calls.
            return d[mode];
        }

        /// <summary>
        /// Picks one flag by mode and then by group, from arrays of ConstantTable.arr(7) slots that
        /// are false unless set. Most modes set only slot arr(0) or nothing. Mode arr(10) sets slot
        /// arr(2), and mode arr(13) sets both.
        /// </summary>
        public bool GetDaylightOverride(int mode, int group)
        {
            Dictionary<int, bool[]> d = new Dictionary<int, bool[]>();
            bool[] flags;

            flags = new bool[ConstantTable.arr(7)];
            // Every flag that is set takes ConstantTable.arr(2) != 0. All set flags in these
            // tables are therefore true together or false together, depending on that one entry.
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(2), flags);

            d.Add(ConstantTable.arr(4), new bool[ConstantTable.arr(7)]);
            d.Add(ConstantTable.arr(5), new bool[ConstantTable.arr(7)]);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(8), flags);

            d.Add(ConstantTable.arr(7), new bool[ConstantTable.arr(7)]);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(10), flags);

            d.Add(ConstantTable.arr(9), new bool[ConstantTable.arr(7)]);
            d.Add(ConstantTable.arr(11), new bool[ConstantTable.arr(7)]);
            d.Add(ConstantTable.arr(12), new bool[ConstantTable.arr(7)]);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            flags[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(13), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(14), flags);

            d.Add(ConstantTable.arr(15), new bool[ConstantTable.arr(7)]);
            d.Add(ConstantTable.arr(3), new bool[ConstantTable.arr(7)]);
            d.Add(ConstantTable.arr(16), new bool[ConstantTable.arr(7)]);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(17), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(18), flags);

            // group must lie between 0 and ConstantTable.arr(7) minus one, or the array access
            // throws IndexOutOfRangeException. An unknown mode throws KeyNotFoundException before
            // that.
            return d[mode][group];
        }

        /// <summary>
        /// Has the same lookup shape as GetDaylightOverride, but every mode sets slot arr(0). The
        /// modes keyed by ConstantTable.arr(5) and arr(10) also set slot arr(2).
        /// </summary>
        public bool GetDaylightSwitching(int mode, int group)
        {
            Dictionary<int, bool[]> d = new Dictionary<int, bool[]>();
            bool[] flags;

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(2), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(4), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            flags[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(5), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(8), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(7), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            flags[ConstantTable.arr(2)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(10), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(9), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(11), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(12), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(13), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(14), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(15), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(3), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(16), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(17), flags);

            flags = new bool[ConstantTable.arr(7)];
            flags[ConstantTable.arr(0)] = ConstantTable.arr(2) != 0;
            d.Add(ConstantTable.arr(18), flags);

            // Groups other than arr(0) and arr(2) always give false in this table.
            return d[mode][group];
        }

        /// <summary>
        /// Returns one integer offset per mode and group. Every mode sets slot arr(2) to
        /// ConstantTable.arr(8). Slot arr(4) gets arr(10), arr(4) or arr(9), except for the modes
        /// keyed by arr(5), arr(10) and arr(9), where it stays zero like all other slots.
        /// </summary>
        public int GetDaylightRegulationOffset(int mode, int group)
        {
            Dictionary<int, int[]> d = new Dictionary<int, int[]>();
            int[] offsets;

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(2), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(4);
            d.Add(ConstantTable.arr(4), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            d.Add(ConstantTable.arr(5), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(9);
            d.Add(ConstantTable.arr(8), offsets);

            // Example: mode ConstantTable.arr(7) with group arr(4) yields ConstantTable.arr(9),
            // the same as mode arr(8). Any group other than arr(2) and arr(4) yields zero.
            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(9);
            d.Add(ConstantTable.arr(7), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            d.Add(ConstantTable.arr(10), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            d.Add(ConstantTable.arr(9), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(11), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(4);
            d.Add(ConstantTable.arr(12), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(4);
            d.Add(ConstantTable.arr(13), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(14), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(4);
            d.Add(ConstantTable.arr(15), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(3), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(16), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(17), offsets);

            offsets = new int[ConstantTable.arr(7)];
            offsets[ConstantTable.arr(2)] = ConstantTable.arr(8);
            offsets[ConstantTable.arr(4)] = ConstantTable.arr(10);
            d.Add(ConstantTable.arr(18), offsets);

            // Fails the same way as GetDaylightOverride: an unknown mode throws
            // KeyNotFoundException, and a group out of range throws IndexOutOfRangeException.
            return d[mode][group];
        }

        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetProlongTimer(int mode) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetProlongTimer");

        public int GetSmartTimer(int mode) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetSmartTimer");

        public int GetBackgroundLevel(int mode) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetBackgroundLevel");

        public int GetLightStatus(int mode) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetLightStatus");

        /// <summary>
        /// Unlike GetGroupBasedLinkingValues, this linking lookup gives an answer for no mode at
        /// all.
        /// </summary>
        public int[] GetModeBasedLinkingValues(int mode) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetModeBasedLinkingValues");

        /// <summary>
        /// These per-group getters throw before reading mode or group. Even a mode that the tables
        /// above accept gets NotSupportedException here.
        /// </summary>
        public int GetOccupancyMode(int mode, int group) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetOccupancyMode");

        public bool GetActivateDaylightRegulation(int mode, int group) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetActivateDaylightRegulation");

        public bool GetDaylightRegulation(int mode, int group) => throw new NotSupportedException("ActiLumeModeDaliZentevikDefaults_1_0.GetDaylightRegulation");
    }
}
