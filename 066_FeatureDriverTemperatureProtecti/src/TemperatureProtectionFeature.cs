/*
 * Holds a node's driver temperature protection settings in eight single-column DataTables and
 * queues reads and writes for them through the base FeatureScript. Each table is created, given
 * one column and registered in FeatureData under the same FeatureSet key, so that key is both the
 * table name and the lookup key. Read methods first clear the tables they refresh, then queue an
 * abstract Apply hook with a Read status. Write methods queue a hook with a Write status and leave
 * the tables as they are. Subclasses supply the five hooks that do the node-specific work.
 */
using System.Collections.Generic;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using CommLayerInterface;
using Utility;


/// <summary>
/// Subclasses supply the five Apply hooks; each public method here only chooses the hook, the
/// FeatureSet key and the read or write status it is queued under.
/// </summary>
internal abstract class TemperatureProtectionFeature : FeatureGenerics.Scripts.FeatureScript {
    protected abstract void ApplyStartState(NetworkNode node);
    protected abstract void ApplyEnabledState(bool enabled, NetworkNode node);
    protected abstract void ApplyStopState(NetworkNode node);
    protected abstract void ApplyShutdownState(NetworkNode node);
    protected abstract void ApplyTemperatureValues(Dictionary<string, byte> values, NetworkNode node);

    /// <summary>
    /// Only the Enabled table holds a bool; the other seven hold a byte, which limits those values
    /// to 0–255.
    /// </summary>
    internal TemperatureProtectionFeature(CommLayer.ICommunicationManager commManager) : base(commManager) {
        // Data tables
        DataTable enabledTable = new DataTable(FeatureSet.DriverTemperatureProtection.Enabled);
        DataTable shutdownTable = new DataTable(FeatureSet.DriverTemperatureProtection.ShutDown);
        DataTable dimTable = new DataTable(FeatureSet.DriverTemperatureProtection.DimLevel);
        DataTable startDimTable = new DataTable(FeatureSet.DriverTemperatureProtection.StartDim);
        DataTable stopDimTable = new DataTable(FeatureSet.DriverTemperatureProtection.StopDim);
        DataTable tMaxStartTable = new DataTable(FeatureSet.DriverTemperatureProtection.TMaxStart);
        DataTable tMaxStopTable = new DataTable(FeatureSet.DriverTemperatureProtection.TMaxStop);
        DataTable tMaxShutdown = new DataTable(FeatureSet.DriverTemperatureProtection.TMaxShutdown);

        // Columns
        enabledTable.Columns.Add(FeatureSet.DriverTemperatureProtection.Enabled, typeof(bool));
        shutdownTable.Columns.Add(FeatureSet.DriverTemperatureProtection.ShutDown, typeof(byte));
        dimTable.Columns.Add(FeatureSet.DriverTemperatureProtection.DimLevel, typeof(byte));
        startDimTable.Columns.Add(FeatureSet.DriverTemperatureProtection.StartDim, typeof(byte));
        stopDimTable.Columns.Add(FeatureSet.DriverTemperatureProtection.StopDim, typeof(byte));
        tMaxStartTable.Columns.Add(FeatureSet.DriverTemperatureProtection.TMaxStart, typeof(byte));
        tMaxStopTable.Columns.Add(FeatureSet.DriverTemperatureProtection.TMaxStop, typeof(byte));
        tMaxShutdown.Columns.Add(FeatureSet.DriverTemperatureProtection.TMaxShutdown, typeof(byte));

        // Add datatable to featuredata
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.Enabled, enabledTable);
        // From here on, FeatureData has an entry for each of the eight keys, so the indexers in
        // the methods below can look these tables up directly.
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.ShutDown, shutdownTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.DimLevel, dimTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.StartDim, startDimTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.StopDim, stopDimTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxStart, tMaxStartTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxStop, tMaxStopTable);
        FeatureData.Add(FeatureSet.DriverTemperatureProtection.TMaxShutdown, tMaxShutdown);
    }

    /// <summary>
    /// The Enabled table is emptied before the queue runs, so any rows found afterwards come from
    /// this read.
    /// </summary>
    internal void ReadEnabledState(NetworkNode node) {
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Clear();

        ReadWriteStatus readStatus = ReadWriteStatus.Read;
        QueueAction(() => ApplyStartState(node), FeatureSet.DriverTemperatureProtection.Enabled, readStatus, node);
    }

    /// <summary>
    /// No table is cleared here, so earlier values stay in FeatureData until a later read replaces
    /// them.
    /// </summary>
    internal void WriteEnabledState(bool enabled, NetworkNode node) {
        ReadWriteStatus writeStatus = ReadWriteStatus.Write;
        QueueAction(() => ApplyEnabledState(enabled, node), FeatureSet.DriverTemperatureProtection.Enabled, writeStatus, node);
    }

    /// <summary>
    /// StartDim, StopDim, ShutDown and DimLevel are emptied together, but the action is queued once
    /// under the Values key rather than once per table.
    /// </summary>
    internal void ReadAllSettings(NetworkNode node) {
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Clear();
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Clear();
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Clear();
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Clear();

        ReadWriteStatus readStatus = ReadWriteStatus.Read;
        // The same Values key is used by WriteTemperatureValues, so reads and writes of these
        // settings share one queue key.
        QueueAction(() => ApplyStopState(node), FeatureSet.DriverTemperatureProtection.Values, readStatus, node);
    }

    /// <summary>
    /// The three TMax tables are emptied together before a single read is queued under the
    /// TemperatureValues key.
    /// </summary>
    internal void ReadTemperatureValues(NetworkNode node) {
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Clear();
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Clear();
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Clear();

        ReadWriteStatus readStatus = ReadWriteStatus.Read;
        QueueAction(() => ApplyShutdownState(node), FeatureSet.DriverTemperatureProtection.TemperatureValues, readStatus, node);
    }

    /// <summary>
    /// The dictionary is captured by the lambda and not copied, so changes made to it before the
    /// queued action runs are what ApplyTemperatureValues receives.
    /// </summary>
    internal void WriteTemperatureValues(Dictionary<string, byte> values, NetworkNode node) {
        ReadWriteStatus writeStatus = ReadWriteStatus.Write;
        QueueAction(() => ApplyTemperatureValues(values, node), FeatureSet.DriverTemperatureProtection.Values, writeStatus, node);
    }
}
