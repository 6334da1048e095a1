/*
 * Reads and writes a node's enabled flag, with every bank number, offset, size and mask taken from
 * ConstantPool. ReadEnabled starts a memory-bank read whose reply comes back through SendMessage,
 * which decodes the flag and appends a row. WriteEnabledNode sends the new flag as a command entry
 * instead.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class PrimaryBankHandler : CodedLightScript
{
    public PrimaryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Returned empty here; the subclass overrides this to report the bank it writes.
        List<ushort> banks = new List<ushort>();
        return banks;
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantPool.kq(4), (byte)ConstantPool.kq(5), (byte)ConstantPool.kq(0), new Action<CommunicationMessage>(SendMessage), node);
    }

    protected override void WriteEnabledNode(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantPool.kq(0) : ConstantPool.kq(1));
        byte[] data = new byte[ConstantPool.kq(2)];
        data[ConstantPool.kq(1)] = value;
        data[ConstantPool.kq(0)] = (byte)ConstantPool.kq(2);
        base.WriteCommandEntry((ushort)ConstantPool.kq(6), (byte)ConstantPool.kq(0), data, node, ConstantPool.kq(0) != 0);
    }

    protected override void SendMessage(CommunicationMessage message)
    {
        bool enabled = (message.Data[ConstantPool.kq(1)] & ConstantPool.kq(3)) > ConstantPool.kq(1);
        AppendEnabledRow(enabled);
    }
}
