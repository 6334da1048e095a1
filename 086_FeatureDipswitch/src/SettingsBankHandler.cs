/*
 * Reads and writes one memory bank of a node's dipswitch settings. ApplySettings queues a write
 * that unlocks the bank, writes the given bytes and locks it again. WriteSettingsToNode only reads
 * that bank back; each reply is parsed into eight integers, and each integer is built from a pair
 * of data bytes. The parsed integers are appended as a row to the Dipswitch settings table in
 * FeatureData.
 */
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using CommLayer;

class SettingsBankHandler : DipswitchScriptBase {

    public SettingsBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// This is the same bank index passed to every unlock, write, lock and read call below, so
    /// changing it here means changing it everywhere.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantIndex.lt(20) };
    }

    public override void ApplySettings(byte[] settings, NetworkNode node) {
        // The write does not run here. It is wrapped in a lambda and handed to QueueAction with
        // the feature and status, so it runs whenever that queue executes it.
        QueueAction(() => Write_Impl(settings, node), FeatureSet.Dipswitch.Settings, (ReadWriteStatus)ConstantIndex.lt(5), node);
    }

    public override void Write_Impl(byte[] settings, NetworkNode node) {
        // The write is bracketed by an unlock and a lock on the same bank, leaving the bank locked
        // once the write call returns.
        UnlockMemoryBank((ushort)ConstantIndex.lt(20), node);
        WriteMemoryBank((ushort)ConstantIndex.lt(20), (byte)ConstantIndex.lt(5), settings, node);
        LockMemoryBank((ushort)ConstantIndex.lt(20), node);
    }

    protected override void WriteSettingsToNode(NetworkNode node) {
        // This only starts a read, and the parsed results arrive later through the read callback.
        ReadSettingsBank(node);
    }

    protected virtual void HandleSettingsMessage(CommunicationMessage message, NetworkNode node) {
        // Each value takes one data byte, shifts it and adds the next byte.
        int headerAndVersion = (message.Data[ConstantIndex.lt(1)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(2)];
        int first = (message.Data[ConstantIndex.lt(3)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(4)];
        int second = (message.Data[ConstantIndex.lt(5)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(6)];
        int third = (message.Data[ConstantIndex.lt(7)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(8)];
        int fourth = (message.Data[ConstantIndex.lt(0)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(10)];
        int fifth = (message.Data[ConstantIndex.lt(11)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(12)];
        int sixth = (message.Data[ConstantIndex.lt(13)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(14)];
        int seventh = (message.Data[ConstantIndex.lt(15)] << ConstantIndex.lt(0)) + message.Data[ConstantIndex.lt(16)];
        object[] row = new object[ConstantIndex.lt(0)];
        row[ConstantIndex.lt(1)] = headerAndVersion;
        row[ConstantIndex.lt(2)] = first;
        row[ConstantIndex.lt(3)] = second;
        row[ConstantIndex.lt(4)] = third;
        row[ConstantIndex.lt(5)] = fourth;
        row[ConstantIndex.lt(6)] = fifth;
        row[ConstantIndex.lt(7)] = sixth;
        row[ConstantIndex.lt(8)] = seventh;
        // Each reply message adds one new row rather than replacing an earlier one.
        FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(row);
    }

    protected virtual void ReadSettingsBank(NetworkNode node) {
        // The lambda passes each reply message, together with this node, to HandleSettingsMessage.
        ReadMemoryBank((ushort)ConstantIndex.lt(20), (byte)ConstantIndex.lt(5), (byte)ConstantIndex.lt(21), message => HandleSettingsMessage(message, node), node);
    }
}
