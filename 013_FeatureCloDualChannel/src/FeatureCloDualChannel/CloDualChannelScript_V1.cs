/*
 * Implements a fixed two-channel scene feature over memory bank 0xC104, with an enable byte at
 * 0x04 and a values block from 0x05. Read and write always cover both channel regions and ignore
 * the channel-count argument, and each write is bracketed by an unlock and a lock of the bank. The
 * Handle methods parse replies into rows of FeatureData. A view model wraps the shared view-model
 * data so that copying it raises one change notice.
 */
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using NetworkLayout;

using System;
using System.Collections.Generic;

namespace FeatureCloDualChannel
{
    public class CloDualChannelScriptV1 : CloDualChannelScript
    {
        private const ushort FEATURE_MB = 0xC104;
        private const byte ENABLED_ADDR = 0x04;
        private const byte START_ADDRESS = 0x05;
        private const byte NUMBER_MAX_CHANNELS = 0x02;

        public CloDualChannelScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { FEATURE_MB };
        }

        /// <summary>
        /// The offset of a channel's first pair: each channel has a fixed region after the count byte.
        /// </summary>
        protected static int ChannelStart(int channel)
        {
            // ChannelStart(0) is 1, just past the count byte. ChannelStart(1) is 1 plus one
            // channel region of NUMBER_SUB_CHANNELS times TIMEXDIM_ARRAY_SIZE bytes.
            return 1 + (channel * FeatureCloScript.NUMBER_SUB_CHANNELS * FeatureCloScript.TIMEXDIM_ARRAY_SIZE);
        }

        protected override void ReadEnabledData(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, (m) => HandleEnabledData(m), node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            var data = enabled ? new byte[] { 0x01 } : new byte[] { 0x00 };

            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ReadValuesData(NetworkNode node, int numberOfChannels)
        {
            // The length is fixed at two regions plus the count byte, so numberOfChannels has no
            // effect here.
            var dataLength = (byte)((NUMBER_MAX_CHANNELS * FeatureCloScript.NUMBER_SUB_CHANNELS * FeatureCloScript.TIMEXDIM_ARRAY_SIZE) + 1);
            ReadMemoryBank(FEATURE_MB, START_ADDRESS, dataLength, (m) => HandleValuesData(m), node);
        }

        protected override void WriteValuesData(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node)
        {
            var dataLength = (byte)((NUMBER_MAX_CHANNELS * FeatureCloScript.NUMBER_SUB_CHANNELS * FeatureCloScript.TIMEXDIM_ARRAY_SIZE) + 1);
            var data = new byte[dataLength];
            data[0] = (byte)numberOfActiveChannels;

            //ChannelCount
            var pos = 1;
            // channels must hold at least NUMBER_MAX_CHANNELS lists, and each list must fit within
            // its region, or the index runs past the buffer.
            for (int channelCount = 0; channelCount < NUMBER_MAX_CHANNELS; channelCount++)
            {
                pos = ChannelStart(channelCount);
                foreach (var scene in channels[channelCount])
                {
                    data[pos] = Convert.ToByte(scene.Time);
                    data[pos + 1] = Convert.ToByte(scene.DimLevel);
                    pos += 2;
                }
            }

            // The bank is unlocked only for the span of this write and relocked right after, in
            // the same order as WriteEnabledData.
            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, START_ADDRESS, data, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
        {
            // Any byte other than 0x01, including 0x00, maps to disabled.
            var enabled = message.Data[0] == 0x01;
            this.FeatureData[Utility.FeatureSet.CloDualChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            // Offset 1 starts channel one, and the offset just past channel one's fixed region
            // switches to channel two. Pairs before it go to channel one, the rest to channel two.
            Dictionary<int, string> channelsAssociation = new Dictionary<int, string>()
            {
                { 1, Utility.FeatureSet.CloDualChannel.ChannelOneSettings },
                { ChannelStart(1), Utility.FeatureSet.CloDualChannel.ChannelTwoSettings }
            };

            string channelBank = Utility.FeatureSet.CloDualChannel.ChannelOneSettings;
            var posChannel = 1;

            // Each step adds one row of time and dim. The reply length needs to be odd so that
            // posChannel + 1 stays in range for the last pair.
            while (posChannel < message.Data.Length)
            {
                if (channelsAssociation.ContainsKey(posChannel))
                {
                    channelBank = channelsAssociation[posChannel];
                }

                this.FeatureData[channelBank].Rows.Add(message.Data[posChannel], message.Data[posChannel + 1]);

                // NUMBER_MAX_CHANNELS is 2 here, the same as the byte width of one pair, so this
                // moves to the next pair.
                posChannel += NUMBER_MAX_CHANNELS;
            }
        }
    }

    public class CloDualChannelViewModel : CloDualChannelViewModelData
    {
        public CloDualChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are detached while base.Copy overwrites the data and attached again
            // afterwards. A single change notification is then raised with false.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
