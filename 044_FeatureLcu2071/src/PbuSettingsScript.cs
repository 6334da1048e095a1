/*
 * Reads and writes four scene settings stored as 4-bit values packed into two bytes of one memory
 * bank. ReadSettings splits those bytes into the red, yellow, green and purple tables created by
 * the base class. WriteSettings writes the bytes back and then sends a store command.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using static Utility.FeatureSet;

using NetworkLayout;


internal class PbuSettingsScript : SceneSettingsScript
{
    #region MEMORY BANK INFO FIELDS
    //-----------------------FEATURE-----------------------
    private const UInt16 FEATURE_MB = 0x6446;
    private const byte PBU_SETTINGS_START = 0x04;
    private const UInt16 CONTROLS_COMMAND_ENTRY_MB = 0x643D;
    private const byte PBU_2071_SETTINGS_CMD = 0x76;
    private const int STORE_PBU_SETTINGS_PARAM = 0x01;

    private const int FIRST_NIBBLE_MASK = 0x0F;
    private const int SECOND_NIBBLE_SHIFT = 4;
    #endregion MEMORY BANK INFO FIELDS

    public PbuSettingsScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        UInt16[] memoryBanks = new UInt16[] { FEATURE_MB };
        return new List<UInt16>(memoryBanks);
    }


    protected override void ReadSettings(NetworkNode node)
    {
        // Reads two bytes from offset 0x04: byte 0 holds red in its low nibble and purple in its
        // high nibble, and byte 1 holds green low and yellow high. For example, bytes 0x3A and
        // 0x5C give red 10, purple 3, yellow 5 and green 12.
        base.ReadMemoryBank(FEATURE_MB, PBU_SETTINGS_START, 2, (message) =>
        {
            base.FeatureData[Lcu2071.RedSceneSettings].Rows.Add(message.Data[0] & FIRST_NIBBLE_MASK);
            base.FeatureData[Lcu2071.YellowSceneSettings].Rows.Add(message.Data[1] >> SECOND_NIBBLE_SHIFT);
            base.FeatureData[Lcu2071.GreenSceneSettings].Rows.Add(message.Data[1] & FIRST_NIBBLE_MASK);
            base.FeatureData[Lcu2071.PurpleSceneSettings].Rows.Add(message.Data[0] >> SECOND_NIBBLE_SHIFT);
        }, node);
    }

    /// <summary>
    /// No packing happens here, so the caller must pass the two bytes already laid out in the same
    /// nibble order that ReadSettings decodes.
    /// </summary>
    protected override void WriteSettings(byte[] data, NetworkNode node)
    {
        // The two data bytes are written while the bank is unlocked, and the store command follows
        // them before the bank is locked again.
        base.UnlockMemoryBank(FEATURE_MB, node);
        base.WriteMemoryBank(FEATURE_MB, PBU_SETTINGS_START, data, node);
        base.WriteCommandEntry(
            CONTROLS_COMMAND_ENTRY_MB,
            PBU_2071_SETTINGS_CMD, new byte[] { Convert.ToByte(STORE_PBU_SETTINGS_PARAM) },
            node, true);

        base.LockMemoryBank(FEATURE_MB, node);
    }
}
