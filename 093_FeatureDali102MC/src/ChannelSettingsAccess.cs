/*
 * Holds the bank constants shared with the memory-bank part of the class, and the four callbacks
 * that receive its read replies. Each Parse...Reply picks 28 bytes from the reply's Data through
 * ConfigValues.oi in a fixed order. It appends each byte as one row to the FeatureData table for
 * its channel's settings key. The four callbacks differ only in that key, so every channel table
 * gets the same row layout. A change to the order must be copied into all four.
 */
using Utility;
using System;
using CommLayerInterface;
using System.Timers;
using CommLayer;
using NetworkLayout;

internal partial class ChannelSettingsAccess : FeatureScriptBase
{
    /// <summary>
    /// Bank number used by every read, write, unlock and lock in this class, and the only entry
    /// that UsedMemoryBanks returns.
    /// </summary>
    private const ushort FEATURE_MB = 0xC10A;
    /// <summary>
    /// Start address of the channel one read only; the other channel reads pass their start
    /// addresses as literals in the memory-bank part.
    /// </summary>
    private const byte FIRST_ADDRESS = 0x04;
    /// <summary>
    /// Length requested by every channel read: 0x70 = 112 bytes. Each parse callback makes 28
    /// lookups into the reply's Data.
    /// </summary>
    private const byte NUMBER_OF_BYTES = 0x70;

    /// <summary>
    /// Only forwards the communication manager to FeatureScriptBase; this part of the class sets up
    /// no state of its own.
    /// </summary>
    public ChannelSettingsAccess(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Callback that OnReadChannelOne hands to ReadMemoryBank. It appends to the
    /// ChannelOneSettings_MC table without clearing it first, so a second read of channel one adds
    /// another 28 rows after the first set. If Data is too short for any lookup, the exception
    /// stops the parse part way and keeps the rows already added.
    /// </summary>
    protected void ParseChannelOneReply(CommunicationMessage message)
    {
        byte[] tempBytes = new byte[ConfigValues.oi(4)];
        tempBytes[ConfigValues.oi(1)] = message.Data[ConfigValues.oi(12)];
        tempBytes[ConfigValues.oi(0)] = message.Data[ConfigValues.oi(13)];
        ushort startAddress = BitConverter.ToUInt16(tempBytes, ConfigValues.oi(1));

        // Rows are appended in call order, so a row's position is set by the order of these lines,
        // not by the index argument. The arguments run 1, 0, 4, 5, 3, then 7 to 23, then 2, then
        // 24 to 28, and 6 is never passed.
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(1)]);
        // Argument 0 comes after 1, so the first two rows hold those two lookups in swapped order.
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(0)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(4)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(5)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(3)]);
        // From here the arguments rise by one per line, from 7 to 23 without gaps, and fill rows 6
        // to 22 (counting from 1).
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(7)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(8)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(9)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(10)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(11)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(12)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(13)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(14)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(15)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(16)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(17)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(18)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(19)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(20)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(21)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(22)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(23)]);
        // Argument 2 sits between 23 and 24, so its byte becomes the 23rd row of the table (index
        // 22).
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(2)]);
        // The run 24 to 28 fills rows 24 to 28, so for these five lines the row number counted
        // from 1 equals the argument.
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(24)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(25)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(26)]);
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(27)]);
        // Last of the 28 appends. Adding, removing or moving a line changes the row layout for
        // this channel only, unless the other three callbacks change the same way.
        FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Rows.Add(message.Data[ConfigValues.oi(28)]);
    }

    /// <summary>
    /// Callback that OnReadChannelTwo passes for its read from 0x21. It uses the same 28 lookups in
    /// the same order as ParseChannelOneReply, but writes to ChannelTwoSettings_MC. It also appends
    /// without clearing, so repeated reads grow the table.
    /// </summary>
    protected void ParseChannelTwoReply(CommunicationMessage message)
    {
        byte[] tempBytes = new byte[ConfigValues.oi(4)];
        tempBytes[ConfigValues.oi(1)] = message.Data[ConfigValues.oi(12)];
        tempBytes[ConfigValues.oi(0)] = message.Data[ConfigValues.oi(13)];
        ushort startAddress = BitConverter.ToUInt16(tempBytes, ConfigValues.oi(1));

        // The table key is fixed by which callback runs, not by anything in the message, so these
        // rows go to the channel two table whatever the reply holds.
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(1)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(0)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(4)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(5)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(3)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(7)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(8)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(9)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(10)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(11)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(12)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(13)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(14)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(15)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(16)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(17)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(18)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(19)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(20)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(21)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(22)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(23)]);
        // Argument 2 again lands at the 23rd row, matching the position it has in the channel one
        // table.
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(2)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(24)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(25)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(26)]);
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(27)]);
        // Last of 28 rows, as in the channel one callback, so both tables end with the same
        // lookup.
        FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Rows.Add(message.Data[ConfigValues.oi(28)]);
    }

    /// <summary>
    /// Callback that OnReadChannelThree passes for its read from 0x22. It fills
    /// ChannelThreeSettings_MC in the same row order, so a given row position holds the same Data
    /// lookup in all four channel tables.
    /// </summary>
    protected void ParseChannelThreeReply(CommunicationMessage message)
    {
        byte[] tempBytes = new byte[ConfigValues.oi(4)];
        tempBytes[ConfigValues.oi(1)] = message.Data[ConfigValues.oi(12)];
        tempBytes[ConfigValues.oi(0)] = message.Data[ConfigValues.oi(13)];
        ushort startAddress = BitConverter.ToUInt16(tempBytes, ConfigValues.oi(1));

        // Each Data index goes through ConfigValues.oi before use, as in the other callbacks, so
        // the byte picked for a row depends on the value returned for that argument.
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(1)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(0)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(4)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(5)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(3)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(7)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(8)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(9)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(10)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(11)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(12)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(13)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(14)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(15)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(16)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(17)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(18)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(19)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(20)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(21)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(22)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(23)]);
        // The out-of-sequence argument 2 sits here too, keeping the 23rd row consistent across
        // channels.
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(2)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(24)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(25)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(26)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(27)]);
        FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Rows.Add(message.Data[ConfigValues.oi(28)]);
    }

    /// <summary>
    /// Callback that OnReadChannelFour passes for its read from 0x23; it writes into
    /// ChannelFourSettings_MC. Like the other three, it takes its target table from which callback
    /// runs, not from the message content.
    /// </summary>
    protected void ParseChannelFourReply(CommunicationMessage message)
    {
        byte[] tempBytes = new byte[ConfigValues.oi(4)];
        tempBytes[ConfigValues.oi(1)] = message.Data[ConfigValues.oi(12)];
        tempBytes[ConfigValues.oi(0)] = message.Data[ConfigValues.oi(13)];
        ushort startAddress = BitConverter.ToUInt16(tempBytes, ConfigValues.oi(1));

        // The first row again comes from argument 1 and the second from 0, the same swapped start
        // that the other channel tables have.
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(1)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(0)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(4)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(5)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(3)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(7)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(8)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(9)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(10)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(11)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(12)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(13)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(14)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(15)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(16)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(17)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(18)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(19)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(20)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(21)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(22)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(23)]);
        // Argument 2 gives the 23rd row here as well, so all four tables keep one layout.
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(2)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(24)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(25)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(26)]);
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(27)]);
        // Final append: the channel four table gains 28 rows per reply, the same count as each
        // other channel.
        FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Rows.Add(message.Data[ConfigValues.oi(28)]);
    }
}
