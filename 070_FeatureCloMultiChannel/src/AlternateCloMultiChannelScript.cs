/*
 * Reads and writes the multi-channel feature's settings in memory bank 0xC102 of a network node,
 * using the memory-bank calls it inherits. It overrides each read, write and handle method of the
 * legacy script it derives from. Each read passes the matching Handle method as the callback, and
 * that method turns the returned bytes into rows of FeatureData. Each write unlocks the bank,
 * writes, and locks it again. The channel block starts at 0x05 with one count byte, followed by a
 * fixed twelve-byte slot for each channel.
 */
using CommLayer;
using NetworkLayout;
using Utility;
using System;
using System.Collections.Generic;
using CommLayerInterface;

// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming
#pragma warning disable 612
internal class AlternateCloMultiChannelScript : LegacyCloMultiChannelScript {
#pragma warning restore 612
    private const ushort FEATURE_MB = 0xC102;
    private const byte ENABLED_ADDR = 0x22;
    private const byte CHANNELS_ADDR_START = 0x05;
    private const byte NUMBER_MIN_CHANNELS = 0x01;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    private const int FIRST_BYTE_SHIFT = 8;
    public AlternateCloMultiChannelScript(ICommunicationManager commManager) : base(commManager) {
    }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> {FEATURE_MB};
    }

    protected override void ReadEnabledData(NetworkNode node) {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, (byte) 0x01, HandleEnabledData, node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node) {
        byte data = (byte) (enabled ? 0x01 : 0x00);
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, new [] { data }, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void ReadValuesData(NetworkNode node, int numberOfChannels) {
        // The length is one count byte plus twelve bytes per channel, since each channel has six
        // scenes of two bytes. For example, four channels give 4*6*2+1 = 49 bytes. The cast keeps
        // the length within a byte only up to 21 channels.
        byte length = (byte) (numberOfChannels * NUMBER_MAX_CHANNELS * 2 + 0x01);

        ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, length , HandleValuesData, node);
    }

    protected override void WriteValuesData(int numberOfActiveChannels, List<List<FeatureClo.CloScene>> channels,
        int numberOfChannels, NetworkNode node) {
        byte length = (byte) (numberOfChannels * NUMBER_MAX_CHANNELS * 2 + 0x01);
        byte[] values = new byte[length];
        values[0] = (byte) numberOfActiveChannels;
        int address = 0x01;

        for (int i = 0; i < numberOfChannels; i++) {
            // Each channel begins at its own fixed slot, so channel index 2 starts at 1 + 2*12 =
            // 25 no matter how many scenes came before it. A channel with fewer than six scenes
            // leaves the rest of its slot zero.
            address = 0x01 + i * NUMBER_MAX_CHANNELS * 2;
            foreach (FeatureClo.CloScene scene in channels[i]) {
                values[address] = Convert.ToByte(scene.Time);
                values[address + 1] = Convert.ToByte(scene.DimLevel);
                address += 2;
            }
        }

        // The write sits between an unlock and a relock of the same bank, so the bank is left
        // locked afterwards.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message) {
        // Any first byte other than 0x01 counts as disabled.
        var enabled = message.Data[0] == 0x01;
        FeatureData[FeatureSet.CloMultiChannel.Enabled].Rows.Add(enabled);
    }

    protected override void HandleValuesData(CommunicationMessage message) {
        int numberOfActiveChannels = message.Data[0];
        FeatureData[FeatureSet.CloMultiChannel.NumberOfActiveChannels].Rows.Add(numberOfActiveChannels);
        Dictionary<int, string> dict =
            new Dictionary<int, string> {
                {0x01, FeatureSet.CloMultiChannel.ChannelOneSettings},
                {IntConstants.le(7), FeatureSet.CloMultiChannel.ChannelTwoSettings},
                {IntConstants.le(8), FeatureSet.CloMultiChannel.ChannelThreeSettings},
                {IntConstants.le(9), FeatureSet.CloMultiChannel.ChannelFourSettings},
                {IntConstants.le(10), FeatureSet.CloMultiChannel.ChannelFiveSettings},
                {IntConstants.le(11), FeatureSet.CloMultiChannel.ChannelSixSettings}
            };
        var featureKey = FeatureSet.CloMultiChannel.ChannelOneSettings;
        // The bytes after the count are read as (time, dim level) pairs. When an offset is a key
        // of dict, that pair and the ones after it go to that channel's table. Otherwise they stay
        // with the last channel chosen, which starts as channel one.
        for (int i = 1; i < message.Data.Length; i += 2) {
            if (dict.ContainsKey(i)) {
                featureKey = dict[i];
            }
            FeatureData[featureKey].Rows.Add(message.Data[i], message.Data[i + 1]);
        }
    }
}
