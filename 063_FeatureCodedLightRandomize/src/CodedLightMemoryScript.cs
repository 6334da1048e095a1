using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;

internal class CodedLightMemoryScript : CodedLightRandomizeScript
{
    // Memory Bank Enumeration
    const ushort MB_CODEDLIGHTRANDOMIZE = 0x6417;
    const byte RANDOM_DATA_ADDRESS = 8;

    public CodedLightMemoryScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    #region implementation of ExportLayerScript

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { MB_CODEDLIGHTRANDOMIZE };
    }
    #endregion

    protected override void EnableFeatureScript(bool enabled, NetworkNode node)
    {
        // Unlock is needed to change the memory bank
        UnlockMemoryBank(MB_CODEDLIGHTRANDOMIZE, node);

        // Write the value into the memory bank
        byte dataValue = enabled ? (byte)0x01 : (byte)0x00;
        WriteMemoryBank(MB_CODEDLIGHTRANDOMIZE, RANDOM_DATA_ADDRESS, new byte[] { dataValue }, node);

        // Lock again after writing
        LockMemoryBank(MB_CODEDLIGHTRANDOMIZE, node);
    }
}
