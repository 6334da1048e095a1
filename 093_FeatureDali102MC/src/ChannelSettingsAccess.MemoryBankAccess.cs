/*
 * Maps each of four channels to a read or a write on one feature memory bank, FEATURE_MB, which is
 * also the only bank that UsedMemoryBanks reports. Each read asks the base class for
 * NUMBER_OF_BYTES bytes from a per-channel start address. The reply arrives through the matching
 * Parse...Reply callback in the other part of this class, not as a return value. Each write runs
 * between UnlockMemoryBank and LockMemoryBank on the same bank and node.
 */
using CommLayerInterface;
using System.Collections.Generic;
using NetworkLayout;

partial class ChannelSettingsAccess
{
    /// <summary>
    /// Builds a new one-element list on every call; its only entry is FEATURE_MB, the bank that
    /// every read and write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            FEATURE_MB
        };
    }

    /// <summary>
    /// Channel one starts at FIRST_ADDRESS (0x04), while the other three pass their start address
    /// as a literal. Each channel's reply is handled by the callback of the same channel.
    /// </summary>
    protected override void OnReadChannelOne(NetworkNode node)
    {
        base.ReadMemoryBank(FEATURE_MB,
                              FIRST_ADDRESS,
                              NUMBER_OF_BYTES, 
                              ParseChannelOneReply,
                              node);
    }

    protected override void OnReadChannelTwo(NetworkNode node)
    {
        base.ReadMemoryBank(FEATURE_MB,
                              0x21,
                              NUMBER_OF_BYTES,
                              ParseChannelTwoReply,
                              node);
    }

    protected override void OnReadChannelThree(NetworkNode node)
    {
        base.ReadMemoryBank(FEATURE_MB,
                              0x22,
                              NUMBER_OF_BYTES,
                              ParseChannelThreeReply,
                              node);
    }

    protected override void OnReadChannelFour(NetworkNode node)
    {
        base.ReadMemoryBank(FEATURE_MB,
                              0x23,
                              NUMBER_OF_BYTES,
                              ParseChannelFourReply,
                              node);
    }

    protected override void OnWriteChannelTwo(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock run in that order on the same bank and node, as in each write
        // override. The values array goes to WriteMemoryBank unchanged.
        base.UnlockMemoryBank(FEATURE_MB, node);
        base.WriteMemoryBank(FEATURE_MB, 0x04, values, node);
        base.LockMemoryBank(FEATURE_MB, node);
    }

    protected override void OnWriteChannelThree(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank(FEATURE_MB, node);
        base.WriteMemoryBank(FEATURE_MB, 0x21, values, node);
        base.LockMemoryBank(FEATURE_MB, node);
    }

    protected override void OnWriteChannelFour(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank(FEATURE_MB, node);
        base.WriteMemoryBank(FEATURE_MB, 0x22, values, node);
        base.LockMemoryBank(FEATURE_MB, node);
    }

    protected override void OnWriteChannelOne(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank(FEATURE_MB, node);
        base.WriteMemoryBank(FEATURE_MB, 0x23, values, node);
        base.LockMemoryBank(FEATURE_MB, node);
    }
}
