/*
 * Reads and writes a 16-bit big-endian value at offset 0 of memory bank 0x17 on a node: read
 * replies go through HandleMessage into a feature row, and writes are wrapped in an unlock and a
 * lock of the bank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;


internal class PrimaryBankAccessor : StartFadeUpTimeScriptBase
{
    public PrimaryBankAccessor(ICommunicationManager commManager)
            : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 0x17 };
    }

    protected override void ProcessNode(NetworkNode node)
    {
        ReadMemoryBank(0x17, address: (byte)0, numberOfBytes: 0x05, function: HandleMessage, node: node);
    }

    protected override void ProcessNodeValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535 rather than
        // wrapping them.
        ushort sendValue = Convert.ToUInt16(value);

        byte[] data = BitConverter.GetBytes(sendValue);
        // On a little-endian host 300 gives bytes 2C 01, which the reversal turns into big-endian
        // 01 2C.
        Array.Reverse(data);

        UnlockMemoryBank(0x17, node);

        WriteMemoryBank(0x17, address: (byte)0, data: data, node: node);

        LockMemoryBank(0x17, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        Array.Reverse(data);

        UInt16 sendValue = BitConverter.ToUInt16(data, 0);

        AddFeatureRow(sendValue);
    }
}
