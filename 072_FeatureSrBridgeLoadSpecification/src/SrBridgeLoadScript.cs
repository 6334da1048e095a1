using FeatureGenerics;
using FeatureGenerics.Scripts;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using System.Data;
using Utility;
using System;

/// <summary>
/// Defines the <see cref="SrBridgeLoadScriptBase" />
/// </summary>
internal abstract class SrBridgeLoadScriptBase : FeatureScript
{
    /// <summary>
    /// Create DataTables for device data reported
    /// </summary>
    /// <param name="commManager"></param>
    protected SrBridgeLoadScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each reported value gets its own single-column table whose table name and column name
        // are the same feature key, so lookups by that key find both.
        DataTable enabledTable = new DataTable(FeatureSet.SrBridgeLoadSpecification.Enabled);
        enabledTable.Columns.Add(FeatureSet.SrBridgeLoadSpecification.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.SrBridgeLoadSpecification.Enabled, enabledTable);

        DataTable enabledFeaturesTable = new DataTable(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures);
        enabledFeaturesTable.Columns.Add(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures, typeof(bool));
        FeatureData.Add(FeatureSet.SrBridgeLoadSpecification.EnabledFeatures, enabledFeaturesTable);

        DataTable powerLimitTable = new DataTable(FeatureSet.SrBridgeLoadSpecification.PowerLimit);
        powerLimitTable.Columns.Add(FeatureSet.SrBridgeLoadSpecification.PowerLimit, typeof(int));
        FeatureData.Add(FeatureSet.SrBridgeLoadSpecification.PowerLimit, powerLimitTable);

        DataTable minLampDetectionDimLevelTable = new DataTable(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel);
        // Stored as byte because the device holds this level in one byte of the memory bank.
        minLampDetectionDimLevelTable.Columns.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel, typeof(byte));
        FeatureData.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel, minLampDetectionDimLevelTable);

        DataTable minLampDetectionDimLevelEnabledTable = new DataTable(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled);
        minLampDetectionDimLevelEnabledTable.Columns.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, minLampDetectionDimLevelEnabledTable);
    }

    /// <summary>
    /// Queues writing the load specification to the device.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="node"></param>
    internal void WriteLoadSpecification(byte[] data, NetworkNode node)
    {
        // Failure of the queued write is reported under the Values key with SendError status.
        QueueAction(() => OnWriteRequested(data, node),
            FeatureSet.SrBridgeLoadSpecification.Values,
            ReadWriteStatus.SendError,
            node);
    }

    /// <summary>
    /// Clears the stored values and queues reading the load specification from the device.
    /// </summary>
    /// <param name="node"></param>
    internal void ReadLoadSpecification(NetworkNode node)
    {
        // Old rows are cleared first so a failed or pending read never leaves stale values for the
        // view; only these two tables are cleared, the enabled tables keep their rows.
        FeatureData[FeatureSet.SrBridgeLoadSpecification.PowerLimit].Clear();
        FeatureData[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel].Clear();
        // The read is queued, so the cleared tables stay empty until the queued action's callback
        // adds the new rows.
        QueueAction(() => OnReadRequested(node),
            FeatureSet.SrBridgeLoadSpecification.Values,
            ReadWriteStatus.ReadError,
            node);
    }

    /// <summary>
    /// Reads the load specification from the device.
    /// </summary>
    /// <param name="node"></param>
    protected abstract void OnReadRequested(NetworkNode node);

    /// <summary>
    /// Writes the load specification to the device.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="node"></param>
    protected abstract void OnWriteRequested(byte[] data, NetworkNode node);
}

///<summary>
/// This script represents a firmware feature.
///</summary>
internal class SrBridgeLoadScript : SrBridgeLoadScriptBase
{
    /// <summary>
    /// Memory bank used by the feature
    /// </summary>
    protected const ushort FEATURE_MB = 0x9D00;

    /// <summary>
    /// Offset to start of load specification
    /// </summary>
    private const byte LOAD_SPECIFICATION_START = 0x04;

    /// <summary>
    /// Movement to put the first byte of power limit into the upper half of the integer and the second byte into the lower half.
    /// </summary>
    private const int FIRST_BYTE_SHIFT = 8;

    /// <summary>
    /// All data tables are created by the base constructor, so they exist before any read or write
    /// is queued.
    /// </summary>
    public SrBridgeLoadScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Get any standard memory bank that this feature uses. 
    /// </summary>
    /// <returns></returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // A new list is returned on each call, so callers may change it without affecting the
        // feature.
        return new System.Collections.Generic.List<ushort>() { FEATURE_MB };
    }

    /// <summary>
    /// Reads the power limit and the minimum lamp detection dim level from the device.
    /// </summary>
    /// <param name="node"></param>
    protected override void OnReadRequested(NetworkNode node)
    {
        // Read the value
        ReadMemoryBank(FEATURE_MB, LOAD_SPECIFICATION_START, CommunicationMessage.MAX_DATA_SIZE, message =>
        {
            // Save the power limit
            FeatureData[FeatureSet.SrBridgeLoadSpecification.PowerLimit].Rows.Add((message.Data[0] << FIRST_BYTE_SHIFT) + message.Data[1]);

            // Save the minimum lamp detection dim level
            FeatureData[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevel].Rows.Add(message.Data[5]);

        }, node);
    }


    /// <summary>
    /// Writes the load specification into the feature memory bank.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="node"></param>
    protected override void OnWriteRequested(byte[] data, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank(FEATURE_MB, node);

        // Write the value
        WriteMemoryBank(FEATURE_MB, LOAD_SPECIFICATION_START, data, node);

        // Lock the memory bank
        LockMemoryBank(FEATURE_MB, node);
    }
}
