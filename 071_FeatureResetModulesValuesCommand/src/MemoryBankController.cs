/*
 * Reads and writes reset-enabled flags for IO modules held in one memory bank. A read requests the
 * IO module block, starting at its base address, and hands each reply to ProcessMessage, which
 * caches the module address and its flag as a row of the feature's values table. A write unlocks
 * the bank, writes the given bytes from the base address, then locks the bank again.
 */
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using ComponentParameters;
using CommLayer;

partial class MemoryBankController : ResetModulesValuesScript
{
    public MemoryBankController(ICommunicationManager commManager)
       : base(commManager)
    { }

    /// <summary>
    /// The list holds exactly one bank, the one every read and write here targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            DP15_Parameters.Bank_Num
        };
    }

    protected override void ExecuteReadNode(NetworkNode node)
    {
        // read memory bank, then process the received message
        ReadMemoryBank(
                DP15_Parameters.Bank_Num, DP15_Parameters.Addr_IO_MODULE_BASE,
               DP15_Parameters.Count_IO_MODULE, ProcessMessage, node);
    }

    protected override void ExecuteWriteNode(byte[] values, NetworkNode node)
    {
        // unlock memory bank, write the values, then lock it again
        UnlockMemoryBank(DP15_Parameters.Bank_Num, node);
        WriteMemoryBank(
            DP15_Parameters.Bank_Num, DP15_Parameters.Addr_IO_MODULE_BASE, values, node);
        LockMemoryBank(DP15_Parameters.Bank_Num, node);
    }

    protected override void ProcessMessage(CommunicationMessage message)
    {
        Boolean resetEnabled;

        // Builds the address big-endian from four data bytes; bytes 0x00, 0x01, 0x02, 0x03 give
        // 0x00010203.
        uint Address = (uint)message.Data[DP15_Parameters.ReadCommandAddressArray[0]] << 24 |
                               ((uint)message.Data[DP15_Parameters.ReadCommandAddressArray[1]] << 16) |
                               ((uint)message.Data[DP15_Parameters.ReadCommandAddressArray[2]]) << 8 |
                               message.Data[DP15_Parameters.ReadCommandAddressArray[3]];
        // A nonzero byte becomes true and zero becomes false.
        resetEnabled = Convert.ToBoolean(message.Data[DP15_Parameters.ReadCommandValue]);

        // cache read values
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(
            Address, 
            resetEnabled);
    }
}
