using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

namespace FeatureDriverAddressing
{
    /// <summary>
    /// Each instance owns three DataTables, keyed by feature name, that hold the values read back
    /// from the device for DMX address, personality and grouping.
    /// </summary>
    internal abstract class DriverAddressingScript : FeatureScript
    {
        // Methods
        protected DriverAddressingScript(ICommunicationManager commManager) : base(commManager)
        {
            // Prepare the DataTable used for storing the DMX address
            DataTable dmxAddrTable = new DataTable(FeatureSet.DriverAddressing.DmxAddress);
            // The column is named after the table key, so readers look up the value by the same
            // key they used to find the table.
            dmxAddrTable.Columns.Add(FeatureSet.DriverAddressing.DmxAddress, typeof(int));

            // Initialize the Feature data with the new DataTable
            FeatureData.Add(FeatureSet.DriverAddressing.DmxAddress, dmxAddrTable);

            // Prepare the DataTable used for personality
            DataTable personalityTable = new DataTable(FeatureSet.DriverAddressing.Personality);
            personalityTable.Columns.Add(FeatureSet.DriverAddressing.Personality, typeof(byte));

            // Initialize the Feature data with the new DataTable
            FeatureData.Add(FeatureSet.DriverAddressing.Personality, personalityTable);

            // Prepare the DataTable used for grouping data
            DataTable groupingTable = new DataTable(FeatureSet.DriverAddressing.Grouping);
            groupingTable.Columns.Add(FeatureSet.DriverAddressing.GroupSize, typeof(int));
            // A grouping row holds both values together; size and address are always written as a
            // pair.
            groupingTable.Columns.Add(FeatureSet.DriverAddressing.GroupAddress, typeof(int));

            // Initialize the Feature data with the new DataTable
            FeatureData.Add(FeatureSet.DriverAddressing.Grouping, groupingTable);
        }

        protected abstract void ReadDmxAddress(NetworkNode node);

        protected abstract void ReadGrouping(NetworkNode node);

        protected abstract void SetDmxAddress(int dmxAddress, NetworkNode node);

        protected abstract void SetGrouping(int groupSize, int groupAddress, NetworkNode node);

        internal void RequestDmxAddress(NetworkNode node)
        {
            // First clear the feature DataTable so no incorrect data is left
            FeatureData[FeatureSet.DriverAddressing.DmxAddress].Clear();

            // Queue one action to read the DMX address data from the devices.
            QueueAction(() => ReadDmxAddress(node), FeatureSet.DriverAddressing.DmxAddress, ReadWriteStatus.ReadOnce, node);
        }

        internal void RequestPersonality(NetworkNode node)
        {
            // First clear the feature DataTable so no incorrect data is left
            FeatureData[FeatureSet.DriverAddressing.Personality].Clear();

            // Queue one action to read the device personality data from the devices.
            QueueAction(() => ReadPersonality(node), FeatureSet.DriverAddressing.Personality, ReadWriteStatus.ReadOnce, node);
        }

        internal void RequestGrouping(NetworkNode node)
        {
            // First clear the feature DataTable so no incorrect data is left
            FeatureData[FeatureSet.DriverAddressing.Grouping].Clear();

            // Queue one action to read the group data from the devices.
            QueueAction(() => ReadGrouping(node), FeatureSet.DriverAddressing.Grouping, ReadWriteStatus.ReadOnce, node);
        }

        internal void RequestSetDmxAddress(int dmxAddress, NetworkNode node)
        {
            // If the DMX address isn't in range toss an exception.
            if (dmxAddress < ConstantLookup.GetValue(2) || dmxAddress > ConstantLookup.GetValue(3))
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(14372), ResourceStrings.GetString(14352)));
            }

            // Clear the existing DMX driver address, so wrong input can not be set.
            FeatureData[Utility.FeatureSet.DriverAddressing.DmxAddress].Clear();

            // Queue one write action.
            QueueAction(() => SetDmxAddress(dmxAddress, node),
                Utility.FeatureSet.DriverAddressing.DmxAddress, ReadWriteStatus.WriteOnce, node);
        }

        /// <summary>
        /// Personality has no range check here; any byte is queued and passed to SetPersonality.
        /// </summary>
        internal void RequestSetPersonality(byte personality, NetworkNode node)
        {
            // Clear the existing personality, so wrong input can not be set.
            FeatureData[Utility.FeatureSet.DriverAddressing.Personality].Clear();

            // Queue one write action.
            QueueAction(() => SetPersonality(personality, node),
                Utility.FeatureSet.DriverAddressing.Personality, ReadWriteStatus.WriteOnce, node);
        }

        internal void RequestSetGrouping(int groupSize, int groupAddress, NetworkNode node)
        {
            // If the group size is not available toss an exception.
            if (groupSize < ConstantLookup.GetValue(2) || groupSize > ConstantLookup.GetValue(5))
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(14360), ResourceStrings.GetString(14343)));
            }
            // If the group address isn't in range toss an exception.
            else if (groupAddress < ConstantLookup.GetValue(2) || groupAddress > ConstantLookup.GetValue(5))
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(14345), ResourceStrings.GetString(14343)));
            }
            else if (groupAddress > groupSize)
            {
                throw new ArgumentException(string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(14587),
                    string.Concat(groupAddress, ResourceStrings.GetString(14556), groupSize)));
            }

            // Clear the existing grouping, so wrong input can not be set.
            FeatureData[FeatureSet.DriverAddressing.Grouping].Clear();

            // Queue one write action.
            QueueAction(() => SetGrouping(groupSize, groupAddress, node),
                FeatureSet.DriverAddressing.Grouping, ReadWriteStatus.WriteOnce, node);
        }

        /// <summary>
        /// Reading and writing personality does nothing by default; only subclasses for devices
        /// with personality support override these.
        /// </summary>
        protected virtual void ReadPersonality(NetworkNode node)
        {
            // Not interested if this feature isn't supported.
        }

        protected virtual void SetPersonality(byte personality, NetworkNode node)
        {
            // Not interested if this feature isn't supported.
        }
    }
}
