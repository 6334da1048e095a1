/*
 * Maps a mode and group to an occupancy-mode default for the 1-10V Zentevik 4.1.2 wireless device,
 * and reports every other mode-based default as unsupported. GetOccupancyMode rebuilds a lookup
 * table on each call. Each mode key gets either a zero-filled array or one from
 * CreateGroupsWithFirstSet whose first slot is set, and the result is that array's entry for the
 * group. No state is kept between calls.
 */
using System;

namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    using System.Collections.Generic;

    public class ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2 : IActiLumeWirelessModeDeviceSpecificDefaults
    {
        public int GetOccupancyMode(int mode, int group)
        {
            // Built fresh on every call, so the table is never shared or cached between lookups.
            var groups = new Dictionary<int, int[]>();

            groups.Add(ConstantTable.arr(2), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(4), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(5), CreateGroupsWithFirstSet());
            groups.Add(ConstantTable.arr(8), CreateGroupsWithFirstSet());
            groups.Add(ConstantTable.arr(7), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(10), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(9), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(11), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(12), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(13), new int[ConstantTable.arr(2)]);
            groups.Add(ConstantTable.arr(14), CreateGroupsWithFirstSet());

            // Adds a zero-filled array for each key from the start value to the end value in
            // steps; Dictionary.Add throws ArgumentException if a key is already present.
            for (var i = ConstantTable.arr(15); i <= ConstantTable.arr(34); i += ConstantTable.arr(2))
            {
                groups.Add(i, new int[ConstantTable.arr(2)]);
            }

            groups.Add(ConstantTable.arr(35), CreateGroupsWithFirstSet());
            for (var i = ConstantTable.arr(36); i <= ConstantTable.arr(33); i += ConstantTable.arr(2))
            {
                groups.Add(i, new int[ConstantTable.arr(2)]);
            }

            // A mode with no key throws KeyNotFoundException; a group outside the array bounds
            // throws IndexOutOfRangeException.
            return groups[mode][group];
        }

        private static int[] CreateGroupsWithFirstSet()
        {
            var groups = new int[ConstantTable.arr(2)];
            // Only the first slot is set; every other slot keeps the default of zero, so a group
            // other than the first reads zero.
            groups[ConstantTable.arr(0)] = ConstantTable.arr(2);
            return groups;
        }

        // The device values below are used by the view model and defined nowhere in the tree;
        // they are unknown, so reaching one ends the job.
        public int GetHoldTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetHoldTimer");

        public int GetProlongTimer(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetProlongTimer");

        public int GetLightStatus(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetLightStatus");

        public int GetBackgroundLevel(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetBackgroundLevel");

        public int GetCalibratedSetpoint(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetCalibratedSetpoint");

        public int GetRetentionTime(int mode) => throw new NotSupportedException("ActiLumeWirelessModeOneToTenVZentevikDefaults_4_1_2.GetRetentionTime");
    }
}
