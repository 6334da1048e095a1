/*
 * Reads a 16-bit big-endian value from offset 0x10 of memory bank 0x19 and records it as a feature
 * row through HandleMessage. Writing does not touch the bank directly: ProcessNodeValue packs the
 * value's bytes into a command entry and passes it to WriteCommandEntry, whose target and flag
 * arguments come from ConstantProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;


internal class SecondaryBankAccessor : StartFadeUpTimeScriptBase
{
    public SecondaryBankAccessor(ICommunicationManager commManager)
            : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 0x19 };
    }


    //------------------------------------------------------------------------------------------
    // Read function
    //------------------------------------------------------------------------------------------
    protected override void ProcessNode(NetworkNode node)
    {
        ReadMemoryBank(0x19, address: 0x10, numberOfBytes: 0x05, function: HandleMessage, node: node);
    }


    //------------------------------------------------------------------------------------------
    // Write function
    //------------------------------------------------------------------------------------------
    protected override void ProcessNodeValue(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);

        // The buffer length and byte positions come from ConstantProvider lookups, and any slot
        // not assigned here stays zero.
        byte[] entry = new byte[ConstantProvider.kz(10)];
        entry[0] = data[0];
        entry[ConstantProvider.kz(2)] = data[ConstantProvider.kz(2)];

        WriteCommandEntry((ushort)ConstantProvider.kz(11), (byte)ConstantProvider.kz(12), entry, node, ConstantProvider.kz(2) != 0);
    }


    protected override void HandleMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Reversing in place also changes message.Data for any later reader of the same message.
        Array.Reverse(data);

        ushort sendValue = BitConverter.ToUInt16(data, 0);

        AddFeatureRow(sendValue);
    }
}
