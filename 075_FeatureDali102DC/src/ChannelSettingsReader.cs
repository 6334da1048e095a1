/*
 * Reads and writes two channel settings blocks in a node's memory bank and turns each read reply
 * into one table row per reply byte. ReadChannelOne and ReadChannelTwo ask the base class to read
 * the same bank with different start arguments, and they pass the matching parse method as a
 * callback. That callback appends rows to the channel's entry in FeatureData. WriteChannelOne and
 * WriteChannelTwo unlock the bank, write the given bytes at that channel's start argument, then
 * lock it again. The two channels differ only in that start argument and in which FeatureData
 * entry receives the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using Utility;
using static Utility.FeatureSet;

internal class ChannelSettingsReader : DaliChannelTableScript
{
    /// <summary>
    /// FEATURE_MB is the only bank reported by UsedMemoryBanks.
    /// </summary>
    private const ushort FEATURE_MB = 0xC108;
    private const byte FIRST_ADDRESS = 4;
    private const byte NUMBER_OF_BYTES = 56;

    /// <summary>
    /// Hands the communication manager to the base class; this class keeps no state of its own.
    /// </summary>
    public ChannelSettingsReader(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Builds a new list on each call holding just FEATURE_MB, so a caller that changes the list
    /// does not affect later calls.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>
               {
                       FEATURE_MB
               };
    }

    /// <summary>
    /// The reply is not parsed here: ParseChannelOneMessage is passed as a callback, so channel-one
    /// rows are added only when ReadMemoryBank invokes it with a message.
    /// </summary>
    protected override void ReadChannelOne(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(
                (ushort)ConstantValues.nf(32),
                (byte)ConstantValues.nf(6),
                (byte)ConstantValues.nf(3),
                this.ParseChannelOneMessage,
                node);
    }

    /// <summary>
    /// Uses the same bank and third argument as ReadChannelOne. Only the start argument nf(33)
    /// instead of nf(6) and the callback differ, so both channels share one bank layout.
    /// </summary>
    protected override void ReadChannelTwo(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(
                (ushort)ConstantValues.nf(32),
                (byte)ConstantValues.nf(33),
                (byte)ConstantValues.nf(3),
                this.ParseChannelTwoMessage,
                node);
    }

    /// <summary>
    /// The values array is passed on as given; its length is not checked here.
    /// </summary>
    protected override void WriteChannelOne(
            byte[] values,
            NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank(
                (ushort)ConstantValues.nf(32),
                node);

        // The write sits between unlock and lock, so the bank is locked again once the call
        // completes normally.
        this.WriteMemoryBank(
                (ushort)ConstantValues.nf(32),
                (byte)ConstantValues.nf(6),
                values,
                node);

        this.LockMemoryBank(
                (ushort)ConstantValues.nf(32),
                node);
    }

    /// <summary>
    /// Mirrors WriteChannelOne with the start argument nf(33), the same one ReadChannelTwo uses, so
    /// bytes read from channel two can be written back to the same place.
    /// </summary>
    protected override void WriteChannelTwo(
            byte[] values,
            NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank(
                (ushort)ConstantValues.nf(32),
                node);

        this.WriteMemoryBank(
                (ushort)ConstantValues.nf(32),
                (byte)ConstantValues.nf(33),
                values,
                node);

        this.LockMemoryBank(
                (ushort)ConstantValues.nf(32),
                node);
    }
    #region Parse

    /// <summary>
    /// Builds a row of length nf(0) with the byte in slot nf(1). Every other slot stays null, as C#
    /// initialises object arrays that way.
    /// </summary>
    private static object[] CreateRow(byte value)
    {
        object[] row = new object[ConstantValues.nf(0)];
        row[ConstantValues.nf(1)] = value;
        return row;
    }

    /// <summary>
    /// Parses a channel-one reply. message.Data must hold every index used below; otherwise the
    /// indexing throws IndexOutOfRangeException partway, leaving only the rows added before it.
    /// </summary>
    protected void ParseChannelOneMessage(CommunicationMessage message)
    {
        /// Data preparation
        byte[] sevenByteArray = new byte[ConstantValues.nf(4)];
        // Two reply bytes go into swapped slots of a buffer of length nf(4). Array.Reverse on
        // little-endian hosts then makes ToUInt16 see the same byte order on any host.
        sevenByteArray[ConstantValues.nf(1)] = message.Data[ConstantValues.nf(12)];
        sevenByteArray[ConstantValues.nf(0)] = message.Data[ConstantValues.nf(13)];
        if (BitConverter.IsLittleEndian)
            Array.Reverse(sevenByteArray);
        UInt16 sevenByte = BitConverter.ToUInt16(sevenByteArray, ConstantValues.nf(1));

        /// Channel 1 parameters
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(1)]));
        // Like the line above, each call appends one row holding one reply byte. Row position
        // follows the order of these lines, not the byte index, so moving a line changes which
        // table row holds which byte.
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(0)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(4)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(5)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(6)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(7)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(8)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(9)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(10)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(11)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(12)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(13)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(14)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(15)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(16)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(17)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(18)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(19)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(20)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(21)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(22)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(23)]));
        // Because position follows line order, the byte at nf(2) lands after the nf(23) row
        // whatever its index is.
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(2)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(24)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(25)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(26)]));
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(27)]));
        // This is the 28th row added per reply. Nothing here clears the table first, so a second
        // reply appends another 28 rows after the first set.
        this.FeatureData[Dali102DC.ChannelOneSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(28)]));
    }

    /// <summary>
    /// Performs the same steps as ParseChannelOneMessage with identical byte indices but writes to
    /// the channel-two entry; both replies are read alike because only the read start argument
    /// differs.
    /// </summary>
    protected void ParseChannelTwoMessage(CommunicationMessage message)
    {
        /// Data preparation
        byte[] sevenByteArray = new byte[ConstantValues.nf(4)];
        // Built exactly as in ParseChannelOneMessage, from the same two reply indices nf(12) and
        // nf(13).
        sevenByteArray[ConstantValues.nf(1)] = message.Data[ConstantValues.nf(12)];
        sevenByteArray[ConstantValues.nf(0)] = message.Data[ConstantValues.nf(13)];
        if (BitConverter.IsLittleEndian)
            Array.Reverse(sevenByteArray);
        UInt16 sevenByte = BitConverter.ToUInt16(sevenByteArray, ConstantValues.nf(1));

        /// Channel 2 parameters
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(1)]));
        // Channel two keeps channel one's line order, so row n of both tables comes from the same
        // reply index.
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(0)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(4)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(5)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(6)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(7)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(8)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(9)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(10)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(11)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(12)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(13)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(14)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(15)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(16)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(17)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(18)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(19)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(20)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(21)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(22)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(23)]));
        // As in channel one, the byte at nf(2) is placed after the nf(23) row by line order.
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(2)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(24)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(25)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(26)]));
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(27)]));
        // Closes the 28 rows for channel two. A repeated read appends another 28 rather than
        // replacing these.
        this.FeatureData[Dali102DC.ChannelTwoSettings].Rows.Add(CreateRow(message.Data[ConstantValues.nf(28)]));
    }

    #endregion

}
