/*
 * Maps an integer mode, and for some members a group index, to default setting values, all of them
 * taken from ConstantTable.arr. The scalar getters test the mode against table entries in a fixed
 * order and return the first match or a fallback. The table getters build a new Dictionary from
 * mode to row on every call and then index it by mode, and by group where one is given. No state
 * is kept between calls, so the getters can be called in any order. GetRetentionTime is virtual
 * and can be overridden, and six members throw NotSupportedException.
 */
using System;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Diagnostics;
    using global::System.Linq;
    
    /// <summary>
    /// Defines the <see cref="ActiLumeWiredModeDaliZentevikDefaults_2_0" />.
    /// </summary>
    public class ActiLumeWiredModeDaliZentevikDefaults_2_0 : IActiLumeWiredModeDeviceSpecificDefaults
    {
        /// <summary>
        /// The GetHoldTimer.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetHoldTimer(int mode)
        {
            // The tests run in order and the first match wins, so mode ConstantTable.arr(41) skips
            // this test, matches the next one and returns ConstantTable.arr(5). Any mode outside
            // the four listed gets ConstantTable.arr(17).
            if (mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(4);
            }
            // This pair and the pair above are the same two pairs of modes that select special
            // values in GetBackgroundLevel, so changing one method's pairs without the other
            // splits their behaviour.
            if (mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(5);
            }
            return ConstantTable.arr(17);
        }
        
        /// <summary>
        /// The GetGraceTimer.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetGraceTimer(int mode)
        {
            // Returns ConstantTable.arr(4) whatever mode is passed, so every mode gets the same
            // grace timer.
            return ConstantTable.arr(4);
        }
        
        /// <summary>
        /// The GetLightStatus.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetLightStatus(int mode)
        {
            // Three single modes are tested before the inclusive range below, and both tests
            // return ConstantTable.arr(2), so a mode that passes either test gets the same result.
            if (mode == ConstantTable.arr(10) || mode == ConstantTable.arr(9) || mode == ConstantTable.arr(13))
            {
                return ConstantTable.arr(2);
            }
            // Inclusive range check. It matches only when ConstantTable.arr(39) is not greater
            // than ConstantTable.arr(1); otherwise no mode falls inside it.
            if (mode >= ConstantTable.arr(39) && mode <= ConstantTable.arr(1))
            {
                return ConstantTable.arr(2);
            }
            // Fallback for every mode that matched neither the three listed modes nor the range.
            return ConstantTable.arr(0);
        }
        
        /// <summary>
        /// The GetRetentionTime.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public virtual int GetRetentionTime(int mode)
        {
            // Uses the same inclusive range as GetLightStatus but with the results swapped: modes
            // in the range get ConstantTable.arr(0) here, while there they get
            // ConstantTable.arr(2).
            if (mode >= ConstantTable.arr(39) && mode <= ConstantTable.arr(1))
            {
                return ConstantTable.arr(0);
            }
            return ConstantTable.arr(2);
        }
        
        /// <summary>
        /// The GetBackgroundLevel.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetBackgroundLevel(int mode)
        {
            // Checked first, so if any of these five modes also appeared in a later pair, this
            // branch would decide its result.
            if (mode == ConstantTable.arr(4) || mode == ConstantTable.arr(7) || mode == ConstantTable.arr(10)
                || mode == ConstantTable.arr(12) || mode == ConstantTable.arr(15))
            {
                return ConstantTable.arr(42);
            }
            // Same pair as the first test in GetHoldTimer. Mode ConstantTable.arr(40) gets
            // ConstantTable.arr(24) here.
            if (mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(24);
            }
            if (mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(43);
            }
            // Every mode not listed above, including modes no other getter knows, gets
            // ConstantTable.arr(13) and not an exception.
            return ConstantTable.arr(13);
        }
        
        /// <summary>
        /// The GetGraceFading.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool GetGraceFading(int mode)
        {
            // Compares the table value with zero to turn the int into a bool. The result depends
            // only on ConstantTable.arr(2), not on mode.
            return ConstantTable.arr(2) != 0;
        }
        
        /// <summary>
        /// The GetDwellTime.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetDwellTime(int mode)
        {
            // Returns ConstantTable.arr(0) for every mode.
            return ConstantTable.arr(0);
        }
        
        /// <summary>
        /// The GetCalibratedSetpoint.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetCalibratedSetpoint(int mode)
        {
            // Mode ConstantTable.arr(7) is tested alone and first, so it gets
            // ConstantTable.arr(44) even though the later groups list neighbouring modes.
            if (mode == ConstantTable.arr(7))
            {
                return ConstantTable.arr(44);
            }
            // Six modes share one result. ConstantTable.arr(39) appears here both as a mode to
            // match and as the returned value.
            if (mode == ConstantTable.arr(10) || mode == ConstantTable.arr(11) || mode == ConstantTable.arr(13)
                || mode == ConstantTable.arr(14) || mode == ConstantTable.arr(39) || mode == ConstantTable.arr(40))
            {
                return ConstantTable.arr(39);
            }
            if (mode == ConstantTable.arr(9) || mode == ConstantTable.arr(12)
                || mode == ConstantTable.arr(41) || mode == ConstantTable.arr(1))
            {
                return ConstantTable.arr(22);
            }
            // Fallback for any mode not named in the three tests above.
            return ConstantTable.arr(38);
        }
        
        /// <summary>
        /// The GetGroupBasedLinkingValues.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <returns>The <see cref="int[]"/>.</returns>
        public int[] GetGroupBasedLinkingValues(int mode)
        {
            int t;
            int[] row;
            // Value written into the linked slots of a row. Slots that are never set keep the int
            // default of zero.
            int linked = ConstantTable.arr(2);
            int size = ConstantTable.arr(4);
            
            // Built anew on each call, so the array returned to the caller is never shared with
            // another call. A caller may change it without affecting later results.
            Dictionary<int, int[]> rowCol = new Dictionary<int, int[]>();
            
            // Rows made with new int[size] are all zeros. Every Add needs a key that has not been
            // added yet, or Dictionary.Add throws ArgumentException.
            rowCol.Add(ConstantTable.arr(2), new int[size]);
            
            row = new int[size];
            // Linked rows set slots ConstantTable.arr(0) and ConstantTable.arr(2) of a row of
            // length ConstantTable.arr(4). Both indexes must be below that length, or the write
            // throws IndexOutOfRangeException.
            row[ConstantTable.arr(0)] = linked;
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(4), row);
            
            rowCol.Add(ConstantTable.arr(5), new int[size]);
            rowCol.Add(ConstantTable.arr(8), new int[size]);
            
            row = new int[size];
            row[ConstantTable.arr(0)] = linked;
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(7), row);
            
            row = new int[size];
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(10), row);
            
            rowCol.Add(ConstantTable.arr(9), new int[size]);
            rowCol.Add(ConstantTable.arr(11), new int[size]);
            
            row = new int[size];
            row[ConstantTable.arr(0)] = linked;
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(12), row);
            
            row = new int[size];
            row[ConstantTable.arr(0)] = linked;
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(13), row);
            
            rowCol.Add(ConstantTable.arr(14), new int[size]);
            
            row = new int[size];
            row[ConstantTable.arr(0)] = linked;
            row[ConstantTable.arr(2)] = linked;
            rowCol.Add(ConstantTable.arr(15), row);
            
            rowCol.Add(ConstantTable.arr(3), new int[size]);
            rowCol.Add(ConstantTable.arr(16), new int[size]);
            rowCol.Add(ConstantTable.arr(17), new int[size]);
            rowCol.Add(ConstantTable.arr(18), new int[size]);
            
            // Adds an all-zero row for each key from ConstantTable.arr(45) to
            // ConstantTable.arr(33), inclusive, stepping by ConstantTable.arr(2). These keys must
            // not equal any key added above.
            for (t = ConstantTable.arr(45); t <= ConstantTable.arr(33); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new int[size]);
            }
            // A mode that is not a key throws KeyNotFoundException, so this method, unlike the
            // scalar getters, has no fallback for unknown modes.
            return rowCol[mode];
        }
        
        /// <summary>
        /// The GetDaylightOverride.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <param name="group">The group<see cref="int"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool GetDaylightOverride(int mode, int group)
        {
            int t;
            bool[] row;
            // Converts ConstantTable.arr(2) to a bool by comparing it with zero. Slots that are
            // never set keep the bool default of false.
            bool enabled = ConstantTable.arr(2) != 0;
            // Row length is ConstantTable.arr(7). The group argument indexes this row, so a group
            // outside zero to size minus one throws IndexOutOfRangeException.
            int size = ConstantTable.arr(7);
            
            Dictionary<int, bool[]> rowCol = new Dictionary<int, bool[]>();
            
            // Each row describes one mode. It sets at most slots ConstantTable.arr(0) and
            // ConstantTable.arr(2), and every other group reads false.
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(2), row);
            
            rowCol.Add(ConstantTable.arr(4), new bool[size]);
            rowCol.Add(ConstantTable.arr(5), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(8), row);
            
            rowCol.Add(ConstantTable.arr(7), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(10), row);
            
            rowCol.Add(ConstantTable.arr(9), new bool[size]);
            rowCol.Add(ConstantTable.arr(11), new bool[size]);
            rowCol.Add(ConstantTable.arr(12), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(13), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(14), row);
            
            rowCol.Add(ConstantTable.arr(15), new bool[size]);
            rowCol.Add(ConstantTable.arr(3), new bool[size]);
            rowCol.Add(ConstantTable.arr(16), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(17), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(18), row);
            
            // First block of all-false rows, ending at ConstantTable.arr(46). The four keys added
            // singly below sit between this block and the next loop.
            for (t = ConstantTable.arr(45); t <= ConstantTable.arr(46); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new bool[size]);
            }
            // Keys ConstantTable.arr(39), arr(40), arr(41) and arr(1) are the same four modes that
            // the scalar getters treat specially.
            rowCol.Add(ConstantTable.arr(39), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(40), row);
            
            rowCol.Add(ConstantTable.arr(41), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(1), row);
            
            // Second block of all-false rows, from ConstantTable.arr(47) to ConstantTable.arr(33).
            // Together with the first block it must not overlap the keys added singly.
            for (t = ConstantTable.arr(47); t <= ConstantTable.arr(33); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new bool[size]);
            }
            // Looks up by mode first, which throws KeyNotFoundException for an unknown mode, and
            // then by group, which throws IndexOutOfRangeException when group is out of range.
            return rowCol[mode][group];
        }
        
        /// <summary>
        /// The GetDaylightSwitching.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <param name="group">The group<see cref="int"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool GetDaylightSwitching(int mode, int group)
        {
            int t;
            bool[] row;
            bool enabled = ConstantTable.arr(2) != 0;
            int size = ConstantTable.arr(7);
            
            Dictionary<int, bool[]> rowCol = new Dictionary<int, bool[]>();
            
            // Same key layout and row length as GetDaylightOverride, but here nearly every
            // explicitly listed mode sets slot ConstantTable.arr(0), and only some also set slot
            // ConstantTable.arr(2).
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(2), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(4), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(5), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(8), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(7), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(10), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(9), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(11), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(12), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(13), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(14), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(15), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(3), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(16), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(17), row);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            rowCol.Add(ConstantTable.arr(18), row);
            
            // Keys from ConstantTable.arr(45) to arr(46) and from arr(47) to arr(33) get all-false
            // rows, as in GetDaylightOverride.
            for (t = ConstantTable.arr(45); t <= ConstantTable.arr(46); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new bool[size]);
            }
            rowCol.Add(ConstantTable.arr(39), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(40), row);
            
            rowCol.Add(ConstantTable.arr(41), new bool[size]);
            
            row = new bool[size];
            row[ConstantTable.arr(0)] = enabled;
            row[ConstantTable.arr(2)] = enabled;
            rowCol.Add(ConstantTable.arr(1), row);
            
            for (t = ConstantTable.arr(47); t <= ConstantTable.arr(33); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new bool[size]);
            }
            // Fails in the same ways as GetDaylightOverride for an unknown mode or an out-of-range
            // group.
            return rowCol[mode][group];
        }
        
        /// <summary>
        /// The GetDaylightRegulationOffset.
        /// </summary>
        /// <param name="mode">The mode<see cref="int"/>.</param>
        /// <param name="group">The group<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetDaylightRegulationOffset(int mode, int group)
        { 
            int t;
            int[] row;
            // Row length ConstantTable.arr(7), the same as the daylight boolean tables, so the
            // same group indexes are valid here.
            int size = ConstantTable.arr(7);
            // Only the group slots first (index ConstantTable.arr(2)) and second (index
            // ConstantTable.arr(4)) ever get values, and every other group reads zero. Both
            // indexes must be below size.
            int first = ConstantTable.arr(2);
            int second = ConstantTable.arr(4);
            
            Dictionary<int, int[]> rowCol = new Dictionary<int, int[]>();
            
            // In most rows, slot first holds ConstantTable.arr(8) and slot second holds one of
            // ConstantTable.arr(10), arr(4) or arr(9). For example, mode ConstantTable.arr(4) with
            // group ConstantTable.arr(4) returns ConstantTable.arr(4).
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(2), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(4);
            rowCol.Add(ConstantTable.arr(4), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            rowCol.Add(ConstantTable.arr(5), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(9);
            rowCol.Add(ConstantTable.arr(8), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(9);
            rowCol.Add(ConstantTable.arr(7), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            rowCol.Add(ConstantTable.arr(10), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            rowCol.Add(ConstantTable.arr(9), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(11), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(4);
            rowCol.Add(ConstantTable.arr(12), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(4);
            rowCol.Add(ConstantTable.arr(13), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(14), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(4);
            rowCol.Add(ConstantTable.arr(15), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(3), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(16), row);
            
            row = new int[size];
            row[first] = ConstantTable.arr(8);
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(17), row);
            
            // Unlike the rows above, this row leaves slot first at zero and sets only slot second.
            row = new int[size];
            row[second] = ConstantTable.arr(10);
            rowCol.Add(ConstantTable.arr(18), row);
            
            // Unlike the daylight boolean tables, a single loop from ConstantTable.arr(45) to
            // arr(33) fills all remaining keys with zero rows, and no keys are added singly after
            // it.
            for (t = ConstantTable.arr(45); t <= ConstantTable.arr(33); t += ConstantTable.arr(2))
            {
                rowCol.Add(t, new int[size]);
            }
            // An unknown mode throws KeyNotFoundException, and a group of size or more, or below
            // zero, throws IndexOutOfRangeException.
            return rowCol[mode][group];
        }

        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetProlongTimer(int mode) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetProlongTimer");

        /// <summary>
        /// Like GetProlongTimer, every call throws NotSupportedException. The message names this
        /// class and method, so the failing member can be identified.
        /// </summary>
        public int GetSmartTimer(int mode) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetSmartTimer");

        /// <summary>
        /// Throws NotSupportedException, while GetGroupBasedLinkingValues returns a table, so a
        /// caller needing linking values from this class can only use the group-based form.
        /// </summary>
        public int[] GetModeBasedLinkingValues(int mode) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetModeBasedLinkingValues");

        /// <summary>
        /// Throws NotSupportedException for every mode and group. No lookup is done, so the
        /// arguments are never range-checked.
        /// </summary>
        public int GetOccupancyMode(int mode, int group) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetOccupancyMode");

        /// <summary>
        /// Throws NotSupportedException, while GetDaylightOverride and GetDaylightSwitching return
        /// values for the same mode and group pair.
        /// </summary>
        public bool GetDaylightRegulation(int mode, int group) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetDaylightRegulation");

        /// <summary>
        /// Throws NotSupportedException for every mode and group. It is the last of the six members
        /// that give no value.
        /// </summary>
        public int GetSwitchOnLevel(int mode, int group) => throw new NotSupportedException("ActiLumeWiredModeDaliZentevikDefaults_2_0.GetSwitchOnLevel");
    }
}
