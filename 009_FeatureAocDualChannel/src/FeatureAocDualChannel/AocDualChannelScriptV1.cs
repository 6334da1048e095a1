/*
 * Reads and writes the AOC dual-channel settings of a network node in memory bank 0xC0C3: an
 * enabled flag and a block holding a channel count and two channel values. Each read names the
 * handler that receives the reply. That handler decodes the bytes and appends rows to the shared
 * FeatureData tables. Each write unlocks the bank, writes, and locks it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureAocDualChannel
{
    public class AocDualChannelScriptV1 : AocDualChannelScript
    {
        #region Attributes

        // Feature Constants
        private const ushort FEATURE_MB = 0xC0C3;

        /// <summary>
        /// The enabled flag is a single byte at offset 0x04, and the channel block starts at the
        /// next byte.
        /// </summary>
        private const byte ENABLED_ADDR = 0x04;
        private const byte CHANNELS_ADDR_START = 0x05;

        private const byte NUMBER_MAX_CHANNELS = 2;

        private const int FIRST_BYTE_SHIFT = 8;

        #endregion //Attributes

        public AocDualChannelScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>
            {
                FEATURE_MB
            };
        }

        protected override void ReadEnabledData(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, HandleEnabledData, node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            byte value = (byte)(enabled ? 0x01 : 0x00);

            byte[] data = new byte[1];
            data[0] = value;

            UnlockMemoryBank(FEATURE_MB, node);

            WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            // Five bytes are requested: one active-channel count followed by two 16-bit channel
            // values.
            byte length = CHANNELS_ADDR_START;

            ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, length, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // values is written exactly as given, so it must follow the layout HandleValuesData
            // decodes: count byte first, then high-byte-first channel pairs.
            UnlockMemoryBank(FEATURE_MB, node);

            WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
        {
            // Only an exact 0x01 counts as enabled, and any other byte is stored as false.
            bool isEnabled = message.Data[0x00] == 0x01;

            FeatureData[FeatureSet.AocDualChannel.Enabled].Rows.Add(isEnabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            int activeChannels = message.Data[0x00];

            FeatureData[FeatureSet.AocDualChannel.NumberOfActiveChannels].Rows.Add(activeChannels);

            // The index takes the values 1 and 3, so exactly two channels are decoded from bytes 1
            // to 4, high byte first. For example, 0x01 followed by 0x2C gives 300.
            for (int i = 0x01; i < 0x04; i += NUMBER_MAX_CHANNELS)
            {
                int channel = (message.Data[i] << FIRST_BYTE_SHIFT) +
                        message.Data[i + 0x01];
                FeatureData[FeatureSet.AocDualChannel.Channels].Rows.Add(channel);
            }
        }
    }
}
