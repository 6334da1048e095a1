/*
 * Abstract base for step dimming scripts that keeps one single-column DataTable per value in
 * FeatureData and queues reads and writes through QueueAction. The constructor registers five
 * tables: Enabled as bool, and Mode plus three dim levels as byte. Each refresh empties the tables
 * it covers before queuing the read, and writes queue without touching the tables. Subclasses
 * supply the actual device access through the four abstract hooks.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

internal abstract class StepDimmingScript : FeatureScript
{
    /// <summary>
    /// These hooks run inside the actions queued by the methods below, each tagged with the node
    /// and a feature key.
    /// </summary>
    protected abstract void ReadEnabled(NetworkNode node);
    protected abstract void WriteEnabled(bool enabled, NetworkNode node);
    protected abstract void ReadValues(NetworkNode node);
    protected abstract void WriteValues(Dictionary<string, byte> values, NetworkNode node);

    protected StepDimmingScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table, its one column and its FeatureData key share the same name. Values has no
        // table of its own; it only tags the grouped read and write.
        DataTable enabledTable = new DataTable(FeatureSet.StepDimming.Enabled);
        enabledTable.Columns.Add(FeatureSet.StepDimming.Enabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.StepDimming.Enabled, enabledTable);
        DataTable modeTable = new DataTable(FeatureSet.StepDimming.Mode);
        modeTable.Columns.Add(FeatureSet.StepDimming.Mode, typeof(byte));
        base.FeatureData.Add(FeatureSet.StepDimming.Mode, modeTable);
        DataTable dimLevelTable = new DataTable(FeatureSet.StepDimming.BiLevelActiveDimLevel);
        dimLevelTable.Columns.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, typeof(byte));
        base.FeatureData.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, dimLevelTable);
        // Reassigning the variable is harmless because the previous table was already added to
        // FeatureData.
        dimLevelTable = new DataTable(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
        dimLevelTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, typeof(byte));
        base.FeatureData.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, dimLevelTable);
        dimLevelTable = new DataTable(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
        dimLevelTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, typeof(byte));
        base.FeatureData.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, dimLevelTable);
    }

    internal void RefreshEnabled(NetworkLayout.NetworkNode node)
    {
        // Clearing first leaves the table empty until ReadEnabled fills it, so no old value
        // remains while the read is pending.
        base.FeatureData[FeatureSet.StepDimming.Enabled].Clear();
        QueueAction(() => ReadEnabled(node), FeatureSet.StepDimming.Enabled, ReadWriteStatus.Reading, node);
    }

    internal void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        QueueAction(() => WriteEnabled(enabled, node), FeatureSet.StepDimming.Enabled, ReadWriteStatus.Writing, node);
    }

    internal void RefreshAll(NetworkLayout.NetworkNode node)
    {
        // Enabled is left alone here because RefreshEnabled handles it separately; the four
        // cleared tables are filled by one read queued under the Values key.
        base.FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Clear();
        base.FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Clear();
        base.FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Clear();
        base.FeatureData[FeatureSet.StepDimming.Mode].Clear();
        base.QueueAction(() => ReadValues(node), FeatureSet.StepDimming.Values, ReadWriteStatus.Reading, node);
    }

    internal void SetValues(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // The lambda captures the dictionary reference, so changes made to it before the queued
        // action runs are what WriteValues sees.
        QueueAction(() => WriteValues(values, node), FeatureSet.StepDimming.Values, ReadWriteStatus.Writing, node);
    }
}
