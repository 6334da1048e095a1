using CommLayerInterface;
using CommLayer;
using Utility;
using System;
using System.Collections.Generic;
using System.Data;
using NetworkLayout;
using FeatureGenerics.Scripts;

/// <summary>
/// Base for ALO scripts, keeping one table for the enabled flag and one for the level. Subclasses
/// choose how the device is read and written.
/// </summary>
internal abstract class AloFeatureScript2 : FeatureScript
{
    protected AloFeatureScript2(ICommunicationManager commManager) : base(commManager)
    {
        // Both tables carry the feature id as their name and are told apart only by their key in
        // FeatureData.
        DataTable enabledDataTable = new DataTable(Utility.FeatureSet.Alo.FeatureId);
        enabledDataTable.Columns.Add(Utility.FeatureSet.Alo.Enabled, typeof(bool));
        DataTable valueDataTable = new DataTable(Utility.FeatureSet.Alo.FeatureId);

        valueDataTable.Columns.Add(Utility.FeatureSet.Alo.Value, typeof(Int32));


        FeatureData.Add(Utility.FeatureSet.Alo.Enabled, enabledDataTable);
        FeatureData.Add(Utility.FeatureSet.Alo.Value, valueDataTable);
    }

    #region Get
    /// <summary>
    /// Clears the stored ALO value and queues a read of the value
    /// </summary>
    /// <param name="node">Network node</param>
    internal void RefreshValue(NetworkNode node)
    {
        // Clearing first leaves the table empty until the queued read adds the new row, so no
        // stale level is shown while reading.
        FeatureData[Utility.FeatureSet.Alo.Value].Clear();
        QueueAction(() => ReadValue(node), Utility.FeatureSet.Alo.Value, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Clears the stored enabled state and queues a read of whether the ALO feature is enabled or not
    /// </summary>
    /// <param name="node">Network node</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.Alo.Enabled].Clear();
        QueueAction(() => ReadEnabled(node), Utility.FeatureSet.Alo.Enabled, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Adds the given enabled value as a row in <see cref="FeatureData"/>.
    /// </summary>
    /// <param name="enabled">The new enabled value for the node</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.Alo.Enabled].Rows.Add(new object[] { enabled });
    }
    #endregion

    #region Set
    /// <summary>
    /// Sets the ALO feature enabled or not
    /// </summary>
    /// <param name="enabled">The enabled state of the feature</param>
    /// <param name="value">The value of the feature</param>
    /// <param name="node">Network node</param>
    internal void QueueWrite(bool enabled, int value, NetworkNode node)
    {
        // The level is a percentage, so only 0 to 100 inclusive is queued. Anything else throws
        // before the stored value is cleared.
        if (value >= 0 && value <= 100)
        {
            // The write is queued under the Value key only, so the stored enabled row is left as
            // it was.
            FeatureData[Utility.FeatureSet.Alo.Value].Clear();
            QueueAction(() => WriteEnabledAndValue(enabled, value, node), Utility.FeatureSet.Alo.Value, ReadWriteStatus.Writing, node);
        }
        else
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "ALO", Utility.FeatureSet.Alo.ValueUnitString));
        }
    }

    /// <summary>
    /// Adds the given value as a row in <see cref="FeatureData"/>.
    /// </summary>
    /// <param name="value">New value for the node</param>
    protected void AddValueRow(int value)
    {
        FeatureData[Utility.FeatureSet.Alo.Value].Rows.Add(new object[] { value });
    }
    #endregion

    #region Abstract Method
    protected abstract void ReadEnabled(NetworkNode node);
    protected abstract void HandleEnabledRead(CommunicationMessage message);
    protected abstract void ReadValue(NetworkNode node);
    protected abstract void HandleValueRead(CommunicationMessage message);
    protected abstract void WriteEnabledAndValue(bool enabled, int value, NetworkNode node);
    #endregion
}

internal class AloReadWriteFeature : AloFeatureScript2
{
    #region Constants
    private const UInt16 FEATURE_MB = 0xC808;

    private const byte VALUE_ADDR = 0x05;
    private const byte ENABLED_ADDR = 0x04;
    private const byte ALO_CMD = 0x08;
    private const UInt16 GENERIC_CMD_ENTRY = 0xC802;
    #endregion
    public AloReadWriteFeature(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Used memory banks used when querying the node for its supported features and setting them in <see cref="NetworkNode"/>
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { FEATURE_MB };
    }

    /// <summary>
    /// Sends a read memory bank for the ALO memory bank
    /// </summary>
    /// <param name="node">Network node</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledRead, node);
    }

    /// <summary>
    /// Stores the enabled state from the reply in <see cref="FeatureData"/>
    /// </summary>
    /// <param name="message">The reply from sending a read memory bank</param>
    protected override void HandleEnabledRead(CommunicationMessage message)
    {
        // Only a byte of exactly 0x01 counts as enabled. Any other byte reads as disabled.
        byte enableByte = message.Data[0];
        AddEnabledRow(enableByte == 0x01);
    }

    /// <summary>
    /// Sends a read memory bank for the value memory bank
    /// </summary>
    /// <param name="node">Network node</param>
    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, VALUE_ADDR, 1, HandleValueRead, node);
    }

    /// <summary>
    /// Stores the value from the reply in <see cref="FeatureData"/>
    /// </summary>
    /// <param name="message">The reply from sending a read memory bank</param>
    protected override void HandleValueRead(CommunicationMessage message)
    {
        // A single byte, so the stored level is always 0 to 255 whatever the device returns.
        byte value = message.Data[0];
        AddValueRow(value);
    }

    /// <summary>
    /// Constructs the generic command entry which in turn sets the ALO enabled or not
    /// and its value
    /// </summary>
    /// <param name="enabled">The enabled state of the feature</param>
    /// <param name="value">The value of the feature</param>
    /// <param name="node">Network node</param>
    protected override void WriteEnabledAndValue(bool enabled, int value, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = Convert.ToByte(enabled);
        // The value was checked against 0 to 100 in QueueWrite, so this cast cannot wrap.
        data[1] = (byte)value;

        // After reversing, the level is sent first and the enabled flag second, e.g. enabled with
        // 40 gives { 40, 1 }.
        Array.Reverse(data);
        WriteCommandEntry(GENERIC_CMD_ENTRY, ALO_CMD, data, node, true);
    }
}

/// <summary>
/// Writes straight to the memory bank instead of sending a command entry. Reads are inherited
/// unchanged.
/// </summary>
internal class AloMemoryWriteFeature : AloReadWriteFeature
{
    private const UInt16 FEATURE_MB = 0xC808;
    private const byte ENABLED_ADDR = 0x04;

    public AloMemoryWriteFeature(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Unlocks the ALO memory bank, writes it and locks it again
    /// </summary>
    /// <param name="enabled">The enabled state of the feature</param>
    /// <param name="value">The value of the feature</param>
    /// <param name="node">Network node</param>
    protected override void WriteEnabledAndValue(bool enabled, int value, NetworkNode node)
    {
        // The flag and level sit at ENABLED_ADDR and the next address (0x04, 0x05), so one
        // two-byte write sets both.
        byte[] enableValues = { Convert.ToByte(enabled), (byte)value };
        // The bank is unlocked only around the write and locked again straight after.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, enableValues, node);
        LockMemoryBank(FEATURE_MB, node);
    }
}
