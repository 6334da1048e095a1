/*
 * Keeps a node's emergency settings as three single-column DataTables in FeatureData, keyed by
 * level, enabled and dimming-enabled, all created by the constructor. Each Schedule method empties
 * the matching table and passes QueueAction a closure over one abstract device write, tagged with
 * the same key and a read/write status. Subclasses implement the writes and refill the tables
 * through the Add row helpers.
 */
using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

using FeatureGenerics.Scripts;

using NetworkLayout;

using static Utility.FeatureSet;

internal abstract class EmergencyFeatureScript : FeatureScript
{       
    #region Communication With Device

    #region Write

    /// <summary>
    /// Subclasses implement these six device writes; in this class they are only called from the
    /// closures that the Schedule methods queue.
    /// </summary>
    protected abstract void ResetNodeState(NetworkNode node);

    protected abstract void EnableNodeState(NetworkNode node);

    protected abstract void ResetDimmingState(NetworkNode node);

    protected abstract void ApplyEmergencyLevel(int emergencyLevel, NetworkNode node);

    protected abstract void ApplyDimmingEnabled(bool dimmingEnabled, NetworkNode node);

    protected abstract void ApplyFeatureEnabled(bool featureEnabled, NetworkNode node);

    #endregion Write

    #region Write Device Configuration Manager

    internal void ScheduleFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        // The cached value is emptied before queuing, so the table holds no earlier row while the
        // write is pending.
        FeatureData[Emergency.EmergencyEnabled].Clear();

        // The lambda captures featureEnabled and node, so the write uses the values given here
        // whenever QueueAction runs it.
        QueueAction(() => ApplyFeatureEnabled(featureEnabled, node), Emergency.EmergencyEnabled, ReadWriteStatus.ConfirmValueInQueue, node);
    }

    internal void ScheduleDimmingEnabled(bool dimingEnabled, NetworkNode node)
    {
        FeatureData[Emergency.EmergencyDimmingEnabled].Clear();

        QueueAction(() => ApplyDimmingEnabled(dimingEnabled, node), Emergency.EmergencyDimmingEnabled, ReadWriteStatus.ConfirmValueInQueue, node);
    }

    internal void ScheduleEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // Only 0, 1 and 2 pass; for example, 3 or -1 throws before the table is cleared or
        // anything is queued.
        if (emergencyLevel < 0 || emergencyLevel > 2)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "EmergencyLevel", "0, 1, 2"));
        }

        FeatureData[Emergency.EmergencyLevel].Clear();

        QueueAction(() => ApplyEmergencyLevel(emergencyLevel, node), Emergency.EmergencyLevel, ReadWriteStatus.ConfirmValueInQueue, node);
    }

    internal void ScheduleNodeReset(NetworkNode node)
    {
        // A node reset clears and queues against the level key, with ClearValueInQueue rather than
        // the ConfirmValueInQueue that the value setters pass.
        FeatureData[Emergency.EmergencyLevel].Clear();

        QueueAction(() => ResetNodeState(node), Emergency.EmergencyLevel, ReadWriteStatus.ClearValueInQueue, node);
    }

    internal void ScheduleNodeEnable(NetworkNode node)
    {
        FeatureData[Emergency.EmergencyEnabled].Clear();

        QueueAction(() => EnableNodeState(node), Emergency.EmergencyEnabled, ReadWriteStatus.ClearValueInQueue, node);
    }

    internal void ScheduleNodeDimmingReset(NetworkNode node)
    {
        FeatureData[Emergency.EmergencyDimmingEnabled].Clear();

        QueueAction(() => ResetDimmingState(node), Emergency.EmergencyDimmingEnabled, ReadWriteStatus.ClearValueInQueue, node);
    }

    #endregion Write Device Configuration Manager

    #endregion Communication With Device

    #region Cache Writing

    /// <summary>
    /// Each helper appends one row holding the value in its only column, and rows build up until a
    /// Schedule method clears that table.
    /// </summary>
    protected void AddEmergencyLevelRow(int emergencyLevel)
    {
        FeatureData[Emergency.EmergencyLevel].Rows.Add(emergencyLevel);
    }

    protected void AddEmergencyEnabledRow(bool emergencyEnabled)
    {
        FeatureData[Emergency.EmergencyEnabled].Rows.Add(emergencyEnabled);
    }

    protected void AddDimmingEnabledRow(bool emergencyDimmingEnabled)
    {
        FeatureData[Emergency.EmergencyDimmingEnabled].Rows.Add(emergencyDimmingEnabled);
    }

    #endregion Cache Writing

    #region Constructor

    protected EmergencyFeatureScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Each table and its single column share the key name, and the column types (int, bool,
        // bool) match what the Add row helpers append.
        DataTable emergencyLevelTable = new DataTable(Emergency.EmergencyLevel);
        emergencyLevelTable.Columns.Add(Emergency.EmergencyLevel, typeof(int));

        DataTable emergencyEnabledTable = new DataTable(Emergency.EmergencyEnabled);
        emergencyEnabledTable.Columns.Add(Emergency.EmergencyEnabled, typeof(bool));

        DataTable emergencyDimmingEnabledTable = new DataTable(Emergency.EmergencyDimmingEnabled);
        emergencyDimmingEnabledTable.Columns.Add(Emergency.EmergencyDimmingEnabled, typeof(bool));

        FeatureData.Add(Emergency.EmergencyLevel, emergencyLevelTable);
        FeatureData.Add(Emergency.EmergencyEnabled, emergencyEnabledTable);
        FeatureData.Add(Emergency.EmergencyDimmingEnabled, emergencyDimmingEnabledTable);
    }

    #endregion Constructor
}
