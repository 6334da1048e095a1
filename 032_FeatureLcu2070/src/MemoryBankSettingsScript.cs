/*
 * Reads and writes four colour group settings held in one feature memory bank of a node. A read
 * fetches five bytes from offset 2, and the callback copies four of them into the base class
 * tables. A write unlocks the bank, writes the given bytes, issues a store command and then locks
 * the bank again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class MemoryBankSettingsScript : SettingsScriptBase
{
    private const ushort FEATURE_MB = 0x6445;
    private const byte PBU_SETTINGS_START = 4;
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;

    private const byte PBU_2070_SETTINGS_CMD = 0x75;
    private const int STORE_PBU_SETTINGS_PARAM = 0x1;

    private const byte GROUP_VALUES_OFFSET = 2;
    private const byte GROUP_VALUES_LENGTH = 5;

    public MemoryBankSettingsScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadSignalGroupValues(NetworkNode node)
    {
        // Five bytes from offset 2 cover bank bytes 2 to 6, and the reply is handed to
        // ReadGroupValues.
        ReadMemoryBank(FEATURE_MB, GROUP_VALUES_OFFSET, GROUP_VALUES_LENGTH, ReadGroupValues, node);
    }

    protected override void WriteSettings(byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);

        // The bytes go to the same offset the read uses, and their length is not checked here.
        WriteMemoryBank(FEATURE_MB, GROUP_VALUES_OFFSET, data, node);

        // This is sent while the bank is still unlocked, and its single parameter byte is 1.
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, PBU_2070_SETTINGS_CMD, new byte[]{ Convert.ToByte(STORE_PBU_SETTINGS_PARAM) }, node, true);

        LockMemoryBank(FEATURE_MB, node);
    }

    #region Telegram Handling
    /// <summary>
    /// Each reply adds one row to each table, so repeated reads pile up rows unless RefreshSettings
    /// clears the tables first.
    /// </summary>
    private void ReadGroupValues(CommunicationMessage message)
    {
        (FeatureData[FeatureSet.Lcu2070.RedGroupSettings]).Rows.Add(new object[] { message.Data[0] });
        (FeatureData[FeatureSet.Lcu2070.PurpleGroupSettings]).Rows.Add(new object[] { message.Data[1] });
        (FeatureData[FeatureSet.Lcu2070.GreenGroupSettings]).Rows.Add(new object[] { message.Data[3] });
        (FeatureData[FeatureSet.Lcu2070.YellowGroupSettings]).Rows.Add(new object[] { message.Data[4] });
    }
    #endregion
}
