/*
 * Reads and writes a one-byte enabled flag in a node's memory bank by queuing actions through the
 * base script class. A queued read's reply comes back through OnMessageReceived, which turns the
 * first data byte into a bool and appends it as a row to the table kept in FeatureData under the
 * Enabled key. Every write, including the overridden brown-out and ignore-toggle-limits writes,
 * unlocks the bank, writes one byte at an offset and locks the bank again.
 */
using System;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;
using System.Data;

internal class TouchAndDimFeature : IgnoreToggleLimitsScript {

    private const byte ENABLED_ADDR = 0x06;

    /// <summary>
    /// Registers a one-column bool table under the Enabled key, which QueueRead, QueueWrite and
    /// StoreEnabled all look up.
    /// </summary>
    public TouchAndDimFeature(ICommunicationManager commManager) : base(commManager) {

        DataTable enabledTable = new DataTable(FeatureSet.TouchAndDim.IgnoreToggleLimits);
        enabledTable.Columns.Add(FeatureSet.TouchAndDim.Enabled, typeof(bool));
        
        base.FeatureData.Add(FeatureSet.TouchAndDim.Enabled, enabledTable);
    }

    internal void QueueRead(NetworkNode node) {
        // Clearing first means the table is empty until the reply arrives and then holds only this
        // read's result.
        base.FeatureData[FeatureSet.TouchAndDim.Enabled].Clear();
        QueueAction(() => ReadEnabledState(node),
            FeatureSet.TouchAndDim.Enabled, (ReadWriteStatus)ConstantLookup.nk(2), node);
    }

    internal void QueueWrite(bool enabled, NetworkNode node) {
        // The table is also cleared on a write, so an older read value does not remain after a new
        // value is queued.
        base.FeatureData[FeatureSet.TouchAndDim.Enabled].Clear();
        QueueAction(() => WriteEnabledState(enabled, node),
            FeatureSet.TouchAndDim.Enabled, (ReadWriteStatus)ConstantLookup.nk(4), node);
    }

    protected void ReadEnabledState(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantLookup.nk(8), (byte)ConstantLookup.nk(13), (byte)ConstantLookup.nk(1), OnMessageReceived, node);
    }

    protected void WriteEnabledState(bool enabled, NetworkNode node) {
        // The bank is unlocked only for the single write and is left locked afterwards.
        base.UnlockMemoryBank((ushort)ConstantLookup.nk(8), node);
        byte[] data = new byte[ConstantLookup.nk(1)];
        // Convert.ToByte stores true as 1 and false as 0.
        data[ConstantLookup.nk(0)] = Convert.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConstantLookup.nk(8), (byte)ConstantLookup.nk(13), data, node);
        base.LockMemoryBank((ushort)ConstantLookup.nk(8), node);
    }

    protected override void WriteBrownOutLevel(int brownOutLevel, NetworkNode node) {
        UnlockMemoryBank((ushort)ConstantLookup.nk(8), node);
        byte[] data = new byte[ConstantLookup.nk(1)];
        // Convert.ToByte throws OverflowException for a level below 0 or above 255.
        data[ConstantLookup.nk(0)] = Convert.ToByte(brownOutLevel);
        WriteMemoryBank((ushort)ConstantLookup.nk(8), (byte)ConstantLookup.nk(4), data, node);
        LockMemoryBank((ushort)ConstantLookup.nk(8), node);
    }
    protected override void WriteIgnoreToggleLimits(bool ignoreToggleLimits, NetworkNode node) {
        UnlockMemoryBank((ushort)ConstantLookup.nk(8), node);
        byte[] data = new byte[ConstantLookup.nk(1)];
        data[ConstantLookup.nk(0)] = Convert.ToByte(ignoreToggleLimits);
        WriteMemoryBank((ushort)ConstantLookup.nk(8), (byte)ConstantLookup.nk(11), data, node);
        LockMemoryBank((ushort)ConstantLookup.nk(8), node);
    }
    protected void OnMessageReceived(CommunicationMessage message) {
        // Convert.ToBoolean treats any nonzero first byte as true.
        StoreEnabled(Convert.ToBoolean(message.Data[ConstantLookup.nk(0)]));
    }

    protected void StoreEnabled(bool enabled) {
        object[] row = new object[ConstantLookup.nk(1)];
        row[ConstantLookup.nk(0)] = enabled;
        base.FeatureData[FeatureSet.TouchAndDim.Enabled].Rows.Add(row);
    }
}
