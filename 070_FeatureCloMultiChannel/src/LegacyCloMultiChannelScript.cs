/*
 * Reads and writes the multi-channel feature's settings in memory bank 0xC104 of a network node,
 * using the memory-bank calls of CloMultiChannelScript. The enabled flag is one byte at 0x04. The
 * channel block starts at 0x05 with the active-channel count, followed by one twelve-byte slot per
 * channel. Each read method passes its response to the matching Handle method as the callback,
 * which appends rows to FeatureData. Each write method builds the bytes and wraps the write in an
 * unlock and a lock of the bank.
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
internal class LegacyCloMultiChannelScript : FeatureCloMultiChannel.CloMultiChannelScript {
#pragma warning restore 612
    private const ushort FEATURE_MB = 0xC104;
    private const byte ENABLED_ADDR = 0x04;
    private const byte START_ADDRESS = 0x05;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    public LegacyCloMultiChannelScript(ICommunicationManager commManager) : base(commManager) {
    }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> {FEATURE_MB};
    }

    protected override void ReadEnabledData(NetworkNode node) {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, (byte) 0x01, HandleEnabledData, node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node) {
        byte[] data = new byte[] {(byte) (enabled ? 0x01 : 0x00)};
        // The bank is unlocked only for this one-byte write and is locked again afterwards.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB,ENABLED_ADDR, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void ReadValuesData(NetworkNode node, int numberOfChannels) {
        // For example, six channels give 6*6*2+1 = 73 bytes: the count byte and six slots, each
        // holding six (time, dim level) pairs.
        byte length = (byte) (numberOfChannels * NUMBER_MAX_CHANNELS * 2 + 0x01);
        ReadMemoryBank(FEATURE_MB, START_ADDRESS, length, HandleValuesData, node);
    }

    protected override void WriteValuesData(int numberOfActiveChannels, List<List<FeatureClo.CloScene>> channels, int numberOfChannels,
        NetworkNode node) {
        byte length = (byte) (numberOfChannels * NUMBER_MAX_CHANNELS * 2 + 0x01);
        byte[] data = new byte[length];
        data[0] = (byte) numberOfActiveChannels;
        int address = 0x01;
        for (int i = 0; i < numberOfChannels; i++) {
            // Recomputing the start for each channel keeps the slots at fixed offsets 1, 13, 25
            // and so on. Pairs a channel does not fill stay zero from the new array.
            address = 0x01 + i * NUMBER_MAX_CHANNELS * 2;
            foreach (FeatureClo.CloScene scene in channels[i]) {
                data[address] = Convert.ToByte(scene.Time);
                data[address + 1] = Convert.ToByte(scene.DimLevel);
                address += 2;
            }
        }
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, START_ADDRESS, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message) {
        // Only a first byte of 0x01 means enabled.
        var enabled = message.Data[0] == 0x01;
        FeatureData[FeatureSet.Clo.Enabled].Rows.Add(enabled);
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
        // Pairs are sent to channel one's table until an offset found in dict switches the target.
        // That switch then applies to the pair at that offset and to every later pair, until the
        // next match.
        var featureKey = FeatureSet.CloMultiChannel.ChannelOneSettings;
        for (int i = 1; i < message.Data.Length; i += 2) {
            if (dict.ContainsKey(i)) {
                featureKey = dict[i];
            }
            FeatureData[featureKey].Rows.Add(message.Data[i], message.Data[i + 1]);
        }
    }
}
