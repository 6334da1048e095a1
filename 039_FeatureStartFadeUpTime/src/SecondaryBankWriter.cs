/*
 * Replaces the command-entry write of SecondaryBankAccessor with a direct write to offset 0x10 of
 * bank 0x19, bracketed by an unlock and a lock; reading is inherited unchanged.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;


internal class SecondaryBankWriter: SecondaryBankAccessor
{


    internal SecondaryBankWriter(ICommunicationManager commManager)
            : base(commManager)
    { }


    //------------------------------------------------------------------------------------------
    // Write function
    //------------------------------------------------------------------------------------------
    protected override void ProcessNodeValue(int value, NetworkNode node)
    {
        UnlockMemoryBank(0x19, node);
        // In an unchecked context this cast wraps out-of-range input, so 70000 is written as 4464.
        byte[] data = Conversion.ToBigEndianByteArray((UInt16)value);

        WriteMemoryBank(0x19, address: 0x10, data: data, node: node);

        LockMemoryBank(0x19, node);
    }
}
