/*
 * Answers occupancy lookups by mode and group from a table rebuilt on every call, in which each
 * mode key maps to an array indexed by group. Some modes get an all-zero array and others a preset
 * array with one slot set. The remaining device values have no table and throw.
 */
using System;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    public class ActiLumeWirelessModeDaliOemDefaults_4_1_2 : IActiLumeWirelessModeDeviceSpecificDefaults
    {
        /// <summary>
        /// An unlisted mode throws KeyNotFoundException. A group below 0, or not below the array
        /// length (ConstantTable entry 2), throws IndexOutOfRangeException.
        /// </summary>
        public int GetOccupancyMode(int mode, int group)
        {
            Dictionary<int, int[]> dictionary = new Dictionary<int, int[]>();
            // A new int array starts all zero, so each group of this mode reads 0.
            dictionary.Add(ConstantTable.arr(2), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(4), new int[ConstantTable.arr(2)]);
            // The preset array holds entry 2 at the slot named by entry 0, and 0 everywhere else.
            dictionary.Add(ConstantTable.arr(5), CreatePresetModes());
            dictionary.Add(ConstantTable.arr(8), CreatePresetModes());
            // In the Zentevik tables this mode gets a zeroed array; here it gets the preset array.
            dictionary.Add(ConstantTable.arr(7), CreatePresetModes());
            dictionary.Add(ConstantTable.arr(10), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(9), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(11), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(12), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(13), new int[ConstantTable.arr(2)]);
            dictionary.Add(ConstantTable.arr(14), CreatePresetModes());
            // Keys step from entry 15 to entry 34 by entry 2. Add throws ArgumentException on a
            // repeated key, so these keys must stay clear of every fixed key in the table.
            for (int i = ConstantTable.arr(15); i <= ConstantTable.arr(34); i += ConstantTable.arr(2))
            {
                dictionary.Add(i, new int[ConstantTable.arr(2)]);
            }
            dictionary.Add(ConstantTable.arr(35), CreatePresetModes());
            // The body runs only when entry 36 is not above entry 33.
            for (int i = ConstantTable.arr(36); i <= ConstantTable.arr(33); i += ConstantTable.arr(2))
            {
                dictionary.Add(i, new int[ConstantTable.arr(2)]);
            }
            return dictionary[mode][group];
        }

        private static int[] CreatePresetModes()
        {
            int[] modes = new int[ConstantTable.arr(2)];
            modes[ConstantTable.arr(0)] = ConstantTable.arr(2);
            return modes;
        }

        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetHoldTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetHoldTimer");

        public int GetProlongTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetProlongTimer");

        public int GetLightStatus(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetLightStatus");

        public int GetBackgroundLevel(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetBackgroundLevel");

        public int GetCalibratedSetpoint(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetCalibratedSetpoint");

        public int GetRetentionTime(int mode) => throw new NotSupportedException("ActiLumeWirelessModeDaliOemDefaults_4_1_2.GetRetentionTime");
    }
}
