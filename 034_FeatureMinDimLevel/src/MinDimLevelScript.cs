using System;
using FeatureGenerics.Scripts;
using CommLayer;
using NetworkLayout;
using static Utility.FeatureSet;
using CommLayerInterface;
using System.Data;
using FeatureGenerics;
using DeviceLayerInterface;

/// <summary>
///A script class for the Feature.
/// </summary>
/// <remarks>
/// Functions that queue actions clear the corresponding feature data table before
/// the device communication is queued.
/// </remarks>
internal abstract class MinDimLevelScript : FeatureScript
{
    #region Constructor

    /// <summary>
    /// Creates the feature data tables for the enabled state, the value and the physical min dim level.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    internal MinDimLevelScript(ICommunicationManager commManager) : base(commManager)
    {
        // Each table is named after the key it is stored under and holds one column of that same
        // name, so a row added with a single value fills that column.
        var enabledTable = new DataTable(MinDimLevel.Enabled);
        enabledTable.Columns.Add(MinDimLevel.Enabled, typeof(bool));
        FeatureData.Add(MinDimLevel.Enabled, enabledTable);

        var valueTable = new DataTable(MinDimLevel.Value);
        valueTable.Columns.Add(MinDimLevel.Value, typeof(int));
        FeatureData.Add(MinDimLevel.Value, valueTable);

        var physicalTable = new DataTable(MinDimLevel.PhysicalMinDimLevel);
        physicalTable.Columns.Add(MinDimLevel.PhysicalMinDimLevel, typeof(int));
        FeatureData.Add(MinDimLevel.PhysicalMinDimLevel, physicalTable);

        // Seeds the physical minimum with 0, so the table has a row before any device read
        // answers. ApplyNodeReset clears it again.
        FeatureData[MinDimLevel.PhysicalMinDimLevel].Rows.Add(0);
    }
    #endregion

    #region Abstract methods

    /// <summary>
    /// Each queue action below names one of these methods as its device call, so the names need not
    /// match the table a call fills.
    /// </summary>
    protected abstract void ResetNode(NetworkNode node);
    protected abstract void RefreshNode(NetworkNode node);
    protected abstract void ClearNode(NetworkNode node);
    protected abstract void SetEnabledOnNode(bool enabled, NetworkNode node);
    protected abstract void SetValueOnNode(int value, NetworkNode node);
    protected abstract void HandleMessage(CommunicationMessage message);
    protected abstract void ReportMessage(CommunicationMessage message);
    protected abstract void HandleNodeMessage(CommunicationMessage message, NetworkNode node);
    #endregion

    #region Script queue actions

    /// <summary>
    /// Clears the enabled table and queues a read of the node.
    /// </summary>
    /// <param name="node">The network node to communicate with.</param>
    internal void ApplyNodeState(NetworkNode node)
    {
        // The table is cleared before the read is queued, so rows found later come only from this
        // node's answer and never from an older read.
        FeatureData[MinDimLevel.Enabled].Clear();

        // The read is queued against the enabled table, even though it calls ResetNode.
        QueueAction(() => ResetNode(node), MinDimLevel.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clears the enabled table and queues a write of the enabled state to the node.
    /// </summary>
    /// <param name="enabled">The status to enable or disable the feature.</param>
    /// <param name="node">The network node to communicate with.</param>
    internal void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[MinDimLevel.Enabled].Clear();

        QueueAction(() => SetEnabledOnNode(enabled, node), MinDimLevel.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Clears the value table and queues a read of the node.
    /// </summary>
    /// <param name="node">The network node to communicate with.</param>
    internal void ApplyNodeClear(NetworkNode node)
    {
        // The read is queued against the value table and calls RefreshNode. Stale values are
        // dropped before the answer arrives.
        FeatureData[MinDimLevel.Value].Clear();

        QueueAction(() => RefreshNode(node), MinDimLevel.Value, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clears the physical min dim level table and queues a read of the node.
    /// </summary>
    /// <param name="node">The network node to communicate with.</param>
    internal void ApplyNodeReset(NetworkNode node)
    {
        FeatureData[MinDimLevel.PhysicalMinDimLevel].Clear();

        // The read is queued against the physical minimum table and calls ClearNode. The seeded 0
        // row is removed here.
        QueueAction(() => ClearNode(node), MinDimLevel.PhysicalMinDimLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Validates the min dim level, clears the value table and queues a write of the value to the node.
    /// </summary>
    /// <param name="minDimLevelValue">The min dim level, between 0 and 100.</param>
    /// <param name="node">The network node to communicate with.</param>
    internal void ApplyValueState(int minDimLevelValue, NetworkNode node)
    {
        // Both ends are inclusive: 0 and 100 pass, while -1 and 101 throw before any table is
        // cleared or any write is queued.
        if (minDimLevelValue < 0 || minDimLevelValue > 100)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, EncodedStringLoader.LookupString(12472), EncodedStringLoader.LookupString(12439)));
        }

        // The value table is only cleared once the range check has passed, so a rejected value
        // leaves the previous rows in place.
        FeatureData[MinDimLevel.Value].Clear();

        QueueAction(() => SetValueOnNode(minDimLevelValue, node), MinDimLevel.Value, ReadWriteStatus.Write, node);
    }
    #endregion

    #region Script setfeature actions

    /// <summary>
    /// Adds a datarow containing the min dim level to the data table.
    /// </summary>
    /// <param name="minDimLevelValue">The min dim level.</param>
    protected void AddValueRow(int minDimLevelValue)
    {
        // Rows are appended, not replaced, so each message adds one more row until the next queue
        // action clears the table.
        FeatureData[MinDimLevel.Value].Rows.Add(minDimLevelValue);
    }

    /// <summary>
    /// Adds a datarow containing the physical min dim level to the data table.
    /// </summary>
    /// <param name="minDimLevelValue">The min dim level.</param>
    protected void AddPhysicalValueRow(int minDimLevelValue)
    {
        FeatureData[MinDimLevel.PhysicalMinDimLevel].Rows.Add(minDimLevelValue);
    }

    /// <summary>
    /// Adds "enable status" to the internal datatable.
    /// </summary>
    /// <param name="enabled">Is the functionality enabled or not.</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[MinDimLevel.Enabled].Rows.Add(enabled);
    }
    #endregion
}
