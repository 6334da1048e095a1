/*
 * Reads and writes the MTP-Lite enabled flag as one byte in a single memory bank of a network
 * node. Both entry points first empty the Enabled table, then queue the real operation through
 * QueueAction with the item name, a read or write status and the node. A queued read fetches one
 * byte, and its response handler appends one boolean row. A queued write sends 1 or 0 while the
 * bank is locked.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class MtpLiteScript : MtpLiteScriptBase
{
    #region Private Constants
    private const UInt16 FEATURE_MB = 0xCF06;
    private const byte ENABLED_ADDR = 0x11;
    #endregion

    #region Constructor
    internal MtpLiteScript(ICommunicationManager commManager) : base(commManager) { }
    #endregion

    #region Reading and writing
    public override List<UInt16> UsedMemoryBanks() => new List<UInt16> { FEATURE_MB };

    internal override void ReadEnabledFromNode(NetworkNode node)
    {
        // Emptying the table first keeps the row added by this read's response apart from rows
        // left by earlier reads.
        FeatureData[FeatureSet.MtpLite.Enabled].Clear();
        QueueAction(() => ReadEnabled(node), FeatureSet.MtpLite.Enabled, ReadWriteStatus.Reading, node);
    }

    internal override void WriteEnabledToNode(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MtpLite.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabled(enabled, node), FeatureSet.MtpLite.Enabled, ReadWriteStatus.Writing, node);
    }

    private void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledMessage, node);
    }

    private void WriteEnabled(bool enabled, NetworkNode node)
    {     
        // Format the 1-byte payload
        byte[] value = { (byte)(enabled ? 1 : 0) };
        LockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, value, node);
        UnlockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Stores the MTP-Lite enabled from a read response
    /// </summary>
    /// <param name="message">Response message from the phone</param>
    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled; 0, 2 or 255 all give false.
        bool enabled = message.Data[0] == 1;
        AddEnabledRow(enabled);
    }

    /// <summary>
    /// Stores the MTP-Lite enabled in the feature data table
    /// </summary>
    /// <param name="enabled">Flag indicating whether to enable MTP-Lite</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.MtpLite.Enabled].Rows.Add(enabled);
    }
    #endregion
}
