/*
 * Keeps the enabled flag in a memory bank rather than a command entry, and reports that bank from
 * UsedMemoryBanks.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class SecondaryBankHandler : PrimaryBankHandler
{
    public SecondaryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> banks = new List<ushort> { (ushort)ConstantPool.kq(7) };
        return banks;
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantPool.kq(7), (byte)ConstantPool.kq(8), (byte)ConstantPool.kq(0), new Action<CommunicationMessage>(SendMessage), node);
    }

    protected override void WriteEnabledNode(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantPool.kq(0) : ConstantPool.kq(1));
        // Unlocking first and locking afterwards brackets the write to the same bank and offset
        // that ReadEnabled reads.
        base.UnlockMemoryBank((ushort)ConstantPool.kq(7), node);
        ushort bank = (ushort)ConstantPool.kq(7);
        byte offset = (byte)ConstantPool.kq(8);
        byte[] data = new byte[ConstantPool.kq(0)];
        data[ConstantPool.kq(1)] = value;
        base.WriteMemoryBank(bank, offset, data, node);
        base.LockMemoryBank((ushort)ConstantPool.kq(7), node);
    }

    protected override void SendMessage(CommunicationMessage message)
    {
        // The flag counts as enabled by exact equality with the pool value WriteEnabledNode stores
        // for enabled, not by a mask as in the base class.
        bool enabled = message.Data[ConstantPool.kq(1)] == ConstantPool.kq(0);
        AppendEnabledRow(enabled);
    }
}
