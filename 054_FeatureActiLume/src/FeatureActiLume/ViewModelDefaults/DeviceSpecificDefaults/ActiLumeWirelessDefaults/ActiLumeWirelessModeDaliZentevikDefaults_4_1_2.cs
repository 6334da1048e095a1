/*
 * Maps a mode and a group to an occupancy value, using a dictionary of group-indexed arrays that
 * is created anew for each call. Each mode gets either a zeroed array or a preset one with a
 * single set slot. The other device-value getters throw instead of answering.
 */
using System;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /// <summary>
    /// Zentevik DALI occupancy table for firmware 4_1_2; it matches the 4_1_13 table entry for
    /// entry.
    /// </summary>
    public class ActiLumeWirelessModeDaliZentevikDefaults_4_1_2 : IActiLumeWirelessModeDeviceSpecificDefaults
    {
        /// <summary>
        /// Returns dictionary[mode][group]. A missing mode raises KeyNotFoundException, and a group
        /// outside the array's entry-2 length raises IndexOutOfRangeException.
        /// </summary>
        public int GetOccupancyMode(int mode, int group)
        {
            Dictionary<int, int[]> dictionary = new Dictionary<int, int[]>();
            // new int[...] is zero-filled, so this mode answers 0 for every group.
            dictionary.Add(ConstantTable.arr(2), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(4), new int[ConstantTable.arr(2)]);
            // CreatePresetModes sets only the slot at entry 0, to entry 2, leaving every other
            // group at 0.
            dictionary.Add(ConstantTable.arr(5), CreatePresetModes());
            dictionary.Add(ConstantTable.arr(8), CreatePresetModes());
            dictionary.Add(ConstantTable.arr(7), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(10), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(9), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(11), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(12), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(13), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(14), CreatePresetModes());
            // Fills keys from entry 15 up to entry 34, in steps of entry 2, with zeroed arrays.
            // Add rejects a duplicate key with ArgumentException, so changing a bound or a fixed
            // key above must not make any keys overlap.
            for (int i = ConstantTable.arr(15); i <= ConstantTable.arr(34); i += ConstantTable.arr(2))
            {
                dictionary.Add(i, new int[ConstantTable.arr(2)]);
            }
            dictionary.Add(ConstantTable.arr(35), CreatePresetModes());
            // When entry 36 exceeds entry 33, this loop adds no keys.
            for (int i = ConstantTable.arr(36); i <= ConstantTable.arr(33); i += ConstantTable.arr(2))
            {
                dictionary.Add(i, new int[ConstantTable.arr(2)]);
            }
            return dictionary[mode][group];
        }

        /// <summary>
        /// Returns a separate array each time, so no two preset keys point at the same array.
        /// </summary>
        private static int[] CreatePresetModes()
        {
            int[] modes = new int[ConstantTable.arr(2)];
            modes[ConstantTable.arr(0)] = ConstantTable.arr(2);
            return modes;
        }

        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetHoldTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetHoldTimer");

        public int GetProlongTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetProlongTimer");

        public int GetLightStatus(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetLightStatus");

        public int GetBackgroundLevel(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetBackgroundLevel");

        public int GetCalibratedSetpoint(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetCalibratedSetpoint");

        public int GetRetentionTime(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliZentevikDefaults_4_1_2.GetRetentionTime");
    }
}
