/*
 * Reads and writes a node's transmit power through a single memory bank. Reads hand each reply to
 * ProcessMessage, which adds the reply's first data byte as a row in the TxPower feature table.
 * Writes unlock the bank, write the values and then lock it again.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TxPowerBankDevice : TxPowerScript
{
    public TxPowerBankDevice(ICommunicationManager commManager) : base(commManager){}

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.kz(4) };
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantProvider.kz(4), (byte)ConstantProvider.kz(3), (byte)ConstantProvider.kz(1), this.ProcessMessage, node);
    }

    protected override void WriteNodeValues(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantProvider.kz(4), node);
        base.WriteMemoryBank((ushort)ConstantProvider.kz(4), (byte)ConstantProvider.kz(3), values, node);
        base.LockMemoryBank((ushort)ConstantProvider.kz(4), node);
    }

    protected override void ProcessMessage(CommunicationMessage message)
    {
        // The byte is cast to sbyte, so a raw 0xFE is stored as -2 rather than 254.
        FeatureData[FeatureSet.TxPower.TxPower].Rows.Add((sbyte)message.Data[0]);
    }
}
