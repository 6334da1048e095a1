/*
 * Reads one byte from each node's dynamic memory bank and records it as a value row. For each
 * node's value, it unlocks the bank, relocks it if the value equals the done result, or writes the
 * value back into the bank if it equals the locked result.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankWriter: AloMinScript
{
    public MemoryBankWriter(ICommunicationManager commManager) : base(commManager) { }

    // The bank, address and read results below are used here and defined nowhere in the tree;
    // their values are unknown, so reaching one ends the job.
    private static ushort MemoryBank_Dynamic => throw new NotSupportedException("MemoryBankWriter.MemoryBank_Dynamic");
    private static byte BlockSize_Dynamic => throw new NotSupportedException("MemoryBankWriter.BlockSize_Dynamic");
    private static int ReadResult_Done => throw new NotSupportedException("MemoryBankWriter.ReadResult_Done");
    private static int ReadResult_Locked => throw new NotSupportedException("MemoryBankWriter.ReadResult_Locked");

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { MemoryBank_Dynamic };
    }
    protected override void ReadNode(NetworkNode node)
    {
        // The reply to this read is handled by OnMessageReceived.
        ReadMemoryBank(MemoryBank_Dynamic, BlockSize_Dynamic, 1, OnMessageReceived, node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Only the first byte of the reply is kept, and an empty Data array throws here.
        byte result = message.Data[0];
        AddValueRow(result);
    }

    protected override void ProcessNodeValue(int value, NetworkNode node)
    {
        // Unlocking comes before the value check, so a value matching neither case leaves the bank
        // unlocked.
        UnlockMemoryBank(MemoryBank_Dynamic, node);
        switch (value)
        {
            case var done when done == ReadResult_Done:
            {
                LockMemoryBank(MemoryBank_Dynamic, node);
                break;
            }
            case var locked when locked == ReadResult_Locked:
            {
                // Issue write command to write the memory bank
                ushort bankId = MemoryBank_Dynamic;
                byte blockNr = BlockSize_Dynamic;
                byte[] bankData = new byte[1];
                // The byte written is the value itself, which here equals the locked result cast
                // to byte.
                bankData[0] = (byte)value;
                WriteMemoryBank(bankId, blockNr, bankData, node);
                break;
            }
        }
    }
}
