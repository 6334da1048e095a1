/*
 * Reads and writes the AocMultiChannel settings held in memory bank 0xC0C3 of a network node: an
 * enable byte at 0x04 and, from 0x05, a count byte followed by six big-endian 16-bit channel
 * values. Read methods request a fixed-length block and pass a callback that decodes the reply
 * into the shared FeatureData tables. Each write call performs one step chosen by the inherited
 * WriteState: unlock, write, then lock, with state 3 doing nothing.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

namespace FeatureAocMultiChannel
{
    public class AocMultiChannelScriptV1 : AocMultiChannelScript
    {
        public AocMultiChannelScriptV1(ICommunicationManager commManager) : base(commManager)
        {

        }
        private const ushort FEATURE_MB = 0xC0C3;
        private const byte ENABLED_ADDR = 0x04;
        private const byte CHANNELS_ADDR_START = 0x05;
        /// <summary>
        /// Six two-byte channel slots plus the leading count byte make up the block read by
        /// ReadValuesData.
        /// </summary>
        private const byte NUMBER_MAX_CHANNELS = 6;
        private const int FIRST_BYTE_SHIFT = 8;

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { FEATURE_MB };
        }

        protected override void ReadEnabledData(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledData, node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            // HandleEnabledData treats exactly 0x01 as enabled.
            byte data = (byte)(enabled == true ? 0x01 : 0x00);

            switch (WriteState)
            {
                // An unknown WriteState falls back to the unlock step.
                default:
                case 0:
                    UnlockMemoryBank(FEATURE_MB, node);
                    break;

                case 1:
                    WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, new byte[] { data }, node);
                    break;

                case 2:
                    LockMemoryBank(FEATURE_MB, node);
                    break;

                case 3:
                    break;
            }
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            // (6 * 2) + 1 = 13 bytes: the count byte and six two-byte channel slots.
            byte numberOfChannelsRead = (NUMBER_MAX_CHANNELS * 2) + 1;
            ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, numberOfChannelsRead, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            switch (WriteState)
            {
                default:
                case 0:
                    UnlockMemoryBank(FEATURE_MB, node);
                    break;

                case 1:
                    // values is written unchanged from the count byte onward, so it must follow
                    // the count-then-channels layout that HandleValuesData decodes.
                    WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
                    break;

                case 2:
                    LockMemoryBank(FEATURE_MB, node);
                    break;

                case 3:
                    break;
            }
        }
        protected override void HandleEnabledData(CommunicationMessage message)
        {
            bool enabled = message.Data[0] == 0x01;

            FeatureData[FeatureSet.AocMultiChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            byte firstChannelIndex = 0;
            // The count is stored as read and does not limit how many channel slots are decoded
            // below.
            int numOfChannels = message.Data[firstChannelIndex];

            byte nextChannelIndex = (byte)(firstChannelIndex + 1);
            FeatureData[FeatureSet.AocMultiChannel.NumberOfActiveChannels].Rows.Add(numOfChannels);
            while (nextChannelIndex < message.Data.Length)
            {
                // Channels are big-endian: bytes 0x01, 0x2C give (1 << 8) + 44 = 300.
                int channel = (message.Data[nextChannelIndex] << FIRST_BYTE_SHIFT) + message.Data[nextChannelIndex + 1];
                FeatureData[FeatureSet.AocMultiChannel.Channels].Rows.Add(channel);

                nextChannelIndex += 2;
            }
        }
    }
}
