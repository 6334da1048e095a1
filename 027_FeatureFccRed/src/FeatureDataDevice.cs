/*
 * Exposes one memory bank of a network node as feature data: reads copy selected reply bytes into
 * per-feature tables, and writes are wrapped in an unlock and relock.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class FeatureDataDevice : DeviceBase
{
    public FeatureDataDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    /// <summary>
    /// Reports the single bank this device touches, the same one the read and write paths use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)IndexResolver.md(13) };
    }

    protected override void OnAsyncReadValues(NetworkNode node)
    {
        ReadMemoryBank((ushort)IndexResolver.md(13), (byte)IndexResolver.md(5), (byte)IndexResolver.md(6), OnVirtualDataRead, node);
    }

    protected override void WriteMemoryBankWithLock(byte[] values, NetworkNode node)
    {
        // The unlock comes before the write and the lock after it, so the write happens while the
        // bank is open and the bank is relocked afterward.
        UnlockMemoryBank((ushort)IndexResolver.md(13), node);
        WriteMemoryBank((ushort)IndexResolver.md(13),
        (byte)IndexResolver.md(5), // start memory location
        values,
        node);
        LockMemoryBank((ushort)IndexResolver.md(13), node);
    }
    protected override void OnVirtualDataRead(CommLayerInterface.CommunicationMessage message)
    {
        // Each call copies one byte of the reply into that feature's table.
        AddFeatureRow(Utility.FeatureSet.FccRed.FRTExecutionState, message.Data[IndexResolver.md(0)]);

        AddFeatureRow(Utility.FeatureSet.FccRed.FRTTestId, message.Data[IndexResolver.md(1)]);

        AddFeatureRow(Utility.FeatureSet.FccRed.WirelessInterface, message.Data[IndexResolver.md(3)]);

        AddFeatureRow(Utility.FeatureSet.FccRed.Channel, message.Data[IndexResolver.md(4)]);

        AddFeatureRow(Utility.FeatureSet.FccRed.LightLevel, message.Data[IndexResolver.md(5)]);
    }

    private void AddFeatureRow(string feature, object value)
    {
        // The table is looked up by feature name, and one new row holding the value is appended to
        // it.
        System.Data.DataRowCollection rows = FeatureData[feature].Rows;
        object[] row = new object[IndexResolver.md(1)];
        row[IndexResolver.md(0)] = value;
        rows.Add(row);
    }
}
