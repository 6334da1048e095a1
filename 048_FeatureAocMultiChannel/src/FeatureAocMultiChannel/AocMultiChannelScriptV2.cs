/*
 * Handles the AocMultiChannel settings for nodes that keep them in memory bank 0xC0C2, with the
 * enable byte at 0x22 and the channel block at 0x05. The channel block is a count byte followed by
 * six big-endian 16-bit channels. Reads fetch a fixed-size block and decode it through callbacks
 * into the shared FeatureData tables. Writes are stepped by the inherited WriteState: each call
 * either unlocks the bank, writes the data, locks it again, or, in state 3, does nothing.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

namespace FeatureAocMultiChannel
{
    public class AocMultiChannelScriptV2 : AocMultiChannelScript
    {
        public AocMultiChannelScriptV2(ICommunicationManager commManager) : base(commManager)
        {

        }

        private const ushort FEATURE_MB = 0xC0C2;
        private const byte ENABLED_ADDR = 0x22;
        private const byte CHANNELS_ADDR_START = 0x05;
        private const byte NUMBER_MIN_CHANNELS = 1;
        /// <summary>
        /// With the count byte, six channels fill the 13-byte block requested in ReadValuesData.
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
            // Enabled is encoded as 0x01, disabled as 0x00.
            byte data = (byte)(enabled == true ? 0x01 : 0x00);

            switch (WriteState)
            {
                // Any WriteState outside 1 to 3 is handled as the unlock step.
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
            // 1 count byte + 6 channels * 2 bytes = 13.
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
                    // The caller's bytes go in unchanged, so they must already start with the
                    // count byte and hold two bytes per channel.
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
            // Any value other than 0x01, including 0x02 or 0xFF, is read as disabled.
            bool enabled = message.Data[0] == 0x01;

            FeatureData[FeatureSet.AocMultiChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            byte firstChannelIndex = 0;
            int numOfChannels = message.Data[firstChannelIndex];

            byte nextChannelIndex = (byte)(firstChannelIndex + 1);

            FeatureData[FeatureSet.AocMultiChannel.NumberOfActiveChannels].Rows.Add(numOfChannels);

            // Every two-byte pair after the count byte is recorded, whatever the count says.
            while (nextChannelIndex < message.Data.Length)
            {
                // High byte first: 0x00, 0x0A decodes to 10.
                int channel = (message.Data[nextChannelIndex] << FIRST_BYTE_SHIFT) + message.Data[nextChannelIndex + 1];

                FeatureData[FeatureSet.AocMultiChannel.Channels].Rows.Add(channel);

                nextChannelIndex += 2;
            }
        }
    }
}
