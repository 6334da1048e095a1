/*
 * Reads and writes the dual-channel scene settings and enable flag in memory bank 0xC102. It
 * reuses the V1 layout and ChannelStart, but uses its own bank and enable address, and its read
 * length follows the requested channel count. Replies go to the Handle methods, which add rows to
 * FeatureData. Writes pack the bytes, then unlock, write and relock the bank in that order.
 */
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using NetworkLayout;

using System;
using System.Collections.Generic;

class CloDualChannelScriptV2 : FeatureCloDualChannel.CloDualChannelScriptV1
{
    private const ushort FEATURE_MB = 0xC102;
    private const byte ENABLED_ADDR = 0x22;
    private const byte CHANNELS_ADDR_START = 0x05;
    /// <summary>
    /// Serves as the number 1: the width of the count byte, the loop step, and the offset of the
    /// dim byte within a pair.
    /// </summary>
    private const byte NUMBER_MIN_CHANNELS = 0x01;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    private const int FIRST_BYTE_SHIFT = 0x08;

    public CloDualChannelScriptV2(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    protected override void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, (m) => HandleEnabledData(m), node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node)
    {
        var enableOrDisableMode = enabled ? 0x01 : 0x00;
        var data = new byte[] { (byte)enableOrDisableMode };

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void ReadValuesData(NetworkNode node, int numberOfChannels)
    {
        // The total is numberOfChannels fixed regions plus the count byte. It is cast to byte, so
        // it must stay at or below 255 to keep its value.
        var dataLength = (byte)((numberOfChannels * FeatureCloScript.NUMBER_SUB_CHANNELS * FeatureCloScript.TIMEXDIM_ARRAY_SIZE) + NUMBER_MIN_CHANNELS);
        ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, dataLength, (m) => HandleValuesData(m), node);
    }

    protected override void WriteValuesData(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node)
    {
        var dataLength = (byte)((numberOfChannels * FeatureCloScript.NUMBER_SUB_CHANNELS * FeatureCloScript.TIMEXDIM_ARRAY_SIZE) + NUMBER_MIN_CHANNELS);
        var data = new byte[dataLength];
        data[0] = (byte)numberOfActiveChannels;

        //ChannelCount
        var pos = 1;
        // Both channels are packed whatever numberOfChannels says, so channels needs at least two
        // lists and the buffer must reach channel two's region. Each list restarts at its
        // ChannelStart, and unused slots stay zero from the array allocation.
        for (int channelCount = 0; channelCount < 2; channelCount += NUMBER_MIN_CHANNELS)
        {
            pos = ChannelStart(channelCount);
            foreach (var scene in channels[channelCount])
            {
                // Convert.ToByte throws OverflowException when the value falls outside 0 to 255.
                data[pos] = Convert.ToByte(scene.Time);
                data[pos + NUMBER_MIN_CHANNELS] = Convert.ToByte(scene.DimLevel);
                pos += NUMBER_MIN_CHANNELS + NUMBER_MIN_CHANNELS;
            }
        }

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message)
    {
        // Only exactly 0x01 reads as enabled; any other byte gives false.
        var enabled = message.Data[0] == 0x01;
        this.FeatureData[Utility.FeatureSet.CloDualChannel.Enabled].Rows.Add(enabled);
    }

    protected override void HandleValuesData(CommunicationMessage message)
    {
        Dictionary<int, string> channelsAssociation = new Dictionary<int, string>()
        {
            { 1, Utility.FeatureSet.CloDualChannel.ChannelOneSettings },
            { ChannelStart(1), Utility.FeatureSet.CloDualChannel.ChannelTwoSettings }
        };

        string channelBank = Utility.FeatureSet.CloDualChannel.ChannelOneSettings;

        // Pairs start after the count byte. The offset just past channel one's fixed region marks
        // where channel two begins, the same split as in V1.
        for (int pos = 1; pos < message.Data.Length; pos += 2)
        {
            // The switch fires only if ChannelStart(1) is odd, that is, when a channel region has
            // an even number of bytes, because pos visits odd offsets only.
            if (channelsAssociation.ContainsKey(pos))
            {
                channelBank = channelsAssociation[pos];
            }

            this.FeatureData[channelBank].Rows.Add(message.Data[pos], message.Data[pos + 1]);
        }
    }
}
