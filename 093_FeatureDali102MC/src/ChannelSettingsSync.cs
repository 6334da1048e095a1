/*
 * Reads and writes per-channel settings in one device memory bank and turns each read reply into
 * rows of a table. A read for channels one to three requests six units from bank 0xC10A at offsets
 * 0x28, 0x29 or 0x2A and names a reply handler for that channel. Each handler copies a fixed
 * sequence of bytes from the reply, one byte per row, into that channel's table in the FeatureData
 * collection that FeatureScriptBase exposes. Writes for channels two to four unlock the bank,
 * write the given bytes at one of those offsets and lock the bank again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

/// <summary>
/// Keeps no mutable state of its own: the node comes in with each call, and results go into
/// FeatureData.
/// </summary>
internal class ChannelSettingsSync : FeatureScriptBase
{
    /// <summary>
    /// Every read, write, unlock and lock in this class targets this single bank, and it is the
    /// only entry UsedMemoryBanks reports.
    /// </summary>
    private const ushort FEATURE_MB = 0xC10A;
    private const byte FIRST_ADDRESS = 0x04;
    private const byte NUMBER_OF_BYTES = 0x54;

    #region Constructor
    /// <summary>
    /// Only hands the communication manager to the base class, which performs every ReadMemoryBank,
    /// WriteMemoryBank and lock call used below.
    /// </summary>
    public ChannelSettingsSync(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {

    }
    #endregion

    /// <summary>
    /// A new list is built on each call, so a caller that changes it does not affect later calls.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    #region Communication
    /// <summary>
    /// ProcessChannelOneMessage receives the reply, so the reply layout that handler indexes into
    /// must match this request.
    /// </summary>
    protected override void OnReadChannelOne(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, 0x28, 0x06, ProcessChannelOneMessage, node);
    }    

    /// <summary>
    /// Same length as channel one's request, with an offset one higher (0x29 against 0x28), and its
    /// reply goes to the channel two handler.
    /// </summary>
    protected override void OnReadChannelTwo(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, 0x29, 0x06, ProcessChannelTwoMessage, node);
    }

    /// <summary>
    /// Offset 0x2A, two above channel one's, with replies routed to ProcessChannelThreeMessage.
    /// </summary>
    protected override void OnReadChannelThree(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, 0x2A, 0x06, ProcessChannelThreeMessage, node);
    }
    #endregion

    #region Write Requests
    /// <summary>
    /// The three calls run in this order, so the write sits between unlocking and relocking the
    /// bank. values is passed on unchanged, and its length is not checked here. Its offset 0x28 is
    /// the one OnReadChannelOne reads from.
    /// </summary>
    protected override void OnWriteChannelTwo(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, 0x28, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Same unlock, write, lock sequence at offset 0x29, the offset OnReadChannelTwo reads from.
    /// </summary>
    protected override void OnWriteChannelThree(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, 0x29, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void OnWriteChannelFour(byte[] values, NetworkNode node)
    {
        // Channel three, at the offset its read uses.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, 0x2A, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// This script serves three channels: the fourth channel has nothing to write or read.
    /// </summary>
    protected override void OnWriteChannelOne(byte[] values, NetworkNode node)
    {
    }

    /// <summary>
    /// Sends no request, so no reply handler runs and no rows are added for a fourth channel.
    /// </summary>
    protected override void OnReadChannelFour(NetworkNode node)
    {
    }
    #endregion

    #region Response Messages
    /// <summary>
    /// Builds one table row that holds a single value. Every other cell of the array stays null.
    /// </summary>
    private static void AddRow(DataRowCollection rows, object value)
    {
        // The array length comes from ConfigValues.GetValue(0). It has to cover the index used on
        // the next line, or the assignment throws IndexOutOfRangeException.
        object[] row = new object[ConfigValues.GetValue(0)];
        row[ConfigValues.GetValue(1)] = value;
        // Each call appends a new row, and nothing here removes earlier rows. Processing the same
        // reply twice therefore leaves both sets of rows in the table.
        rows.Add(row);
    }

    /// <summary>
    /// Handles the reply to OnReadChannelOne. It makes 28 AddRow calls, so each reply adds 28 rows
    /// to the channel one table. A row's position follows the order of these calls, not the order
    /// of the byte indices.
    /// </summary>
    protected void ProcessChannelOneMessage(CommunicationMessage message)
    {
        // tempt is sized by ConfigValues.GetValue(4). The two bytes from reply indices
        // GetValue(12) and GetValue(13) go into it at positions GetValue(1) and GetValue(0).
        byte[] tempt = new byte[ConfigValues.GetValue(4)];
        tempt[ConfigValues.GetValue(1)] = message.Data[ConfigValues.GetValue(12)];
        tempt[ConfigValues.GetValue(0)] = message.Data[ConfigValues.GetValue(13)];

        // BitConverter.ToUInt16 reads two bytes from the start index and combines them in the
        // platform's byte order (BitConverter.IsLittleEndian). If fewer than two bytes remain from
        // that index, it throws before any row is added.
        ushort temperature = BitConverter.ToUInt16(tempt, ConfigValues.GetValue(1));
        // Every message.Data index must lie inside the reply. An out-of-range index throws
        // IndexOutOfRangeException partway through, and the rows already appended for this reply
        // stay in the table.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(1)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(0)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(4)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(5)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(3)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(7)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(8)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(9)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(10)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(11)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(12)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(13)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(14)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(15)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(16)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(17)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(18)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(19)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(20)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(21)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(22)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(23)]);
        // The byte at index GetValue(2) is added after the one at GetValue(23). Any code that
        // reads rows by position has to follow this sequence, not ascending index order.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(2)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(24)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(25)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(26)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(27)]);
        // The last of the 28 rows. Adding, removing or reordering a call here shifts the position
        // of every later row in the channel one table.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows, message.Data[ConfigValues.GetValue(28)]);
    }

    /// <summary>
    /// Handles the reply to OnReadChannelTwo. It uses the same byte sequence and row order as
    /// ProcessChannelOneMessage but appends to the channel two table. A change to one handler's
    /// sequence is not picked up by the others.
    /// </summary>
    protected void ProcessChannelTwoMessage(CommunicationMessage message)
    {
        byte[] tempt = new byte[ConfigValues.GetValue(4)];
        tempt[ConfigValues.GetValue(1)] = message.Data[ConfigValues.GetValue(12)];
        tempt[ConfigValues.GetValue(0)] = message.Data[ConfigValues.GetValue(13)];

        // Same two-byte read as in the channel one handler, with the same exception when tempt is
        // too short from the start index.
        ushort temperature = BitConverter.ToUInt16(tempt, ConfigValues.GetValue(1));
        // 28 rows per reply go into the channel two table in this fixed sequence. An index past
        // the end of message.Data stops the method partway through, with the earlier rows kept.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(1)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(0)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(4)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(5)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(3)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(7)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(8)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(9)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(10)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(11)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(12)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(13)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(14)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(15)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(16)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(17)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(18)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(19)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(20)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(21)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(22)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(23)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(2)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(24)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(25)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(26)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(27)]);
        // Final row for channel two. Repeated replies keep appending, because this method never
        // clears the table.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows, message.Data[ConfigValues.GetValue(28)]);
    }

    /// <summary>
    /// Handles the reply to OnReadChannelThree. It uses the same byte sequence as the other two
    /// handlers and fills the channel three table, 28 rows per reply.
    /// </summary>
    protected void ProcessChannelThreeMessage(CommunicationMessage message)
    {
        byte[] tempt = new byte[ConfigValues.GetValue(4)];       
        tempt[ConfigValues.GetValue(1)] = message.Data[ConfigValues.GetValue(12)];
        tempt[ConfigValues.GetValue(0)] = message.Data[ConfigValues.GetValue(13)];

        // Built the same way as in the other handlers: two bytes from tempt starting at index
        // GetValue(1), in the platform's byte order.
        ushort lamp2_temp = BitConverter.ToUInt16(tempt, ConfigValues.GetValue(1));
        // Rows are added in the same index order as for channels one and two, so a given row
        // position holds the byte from the same reply index in all three tables.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(1)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(0)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(4)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(5)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(3)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(7)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(8)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(9)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(10)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(11)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(12)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(13)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(14)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(15)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(16)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(17)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(18)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(19)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(20)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(21)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(22)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(23)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(2)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(24)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(25)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(26)]);
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(27)]);
        // Last of the 28 rows for channel three. The table keeps growing with each reply that
        // reaches this handler.
        AddRow(FeatureData[Utility.FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows, message.Data[ConfigValues.GetValue(28)]);
    }
    #endregion
}
