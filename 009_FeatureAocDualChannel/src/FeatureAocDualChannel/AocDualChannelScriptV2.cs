/*
 * Handles the AOC dual-channel settings of a network node in memory bank 0xC0C3. These are an
 * enabled flag at offset 0x22 and a five-byte channel block at offset 0x05. Reads pass
 * HandleEnabledData or HandleValuesData as the reply handler, and those handlers decode the bytes
 * into rows of the FeatureData tables. Writes place one WriteMemoryBank call between unlocking and
 * relocking the bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureAocDualChannel
{
    public class AocDualChannelScriptV2 : AocDualChannelScript
    {
        #region Attributes

        // Feature Constants
        private const ushort FEATURE_MB = 0xC0C3;

        private const byte ENABLED_ADDR = 0x22;
        private const byte CHANNELS_ADDR_START = 0x05;

        private const byte NUMBER_MIN_CHANNELS = 0x01;
        private const byte NUMBER_MAX_CHANNELS = 0x02;

        private const int FIRST_BYTE_SHIFT = 8;

        #endregion //Attributes

        public AocDualChannelScriptV2(ICommunicationManager commManager) : base(commManager)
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

            // Unlock, write and lock run in this order on every write, so the bank ends up locked
            // again afterwards.
            UnlockMemoryBank(FEATURE_MB, node);

            WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            // The block length is 5: one count byte plus two channels of two bytes each.
            byte length = CHANNELS_ADDR_START;

            ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, length, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            
            WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
        {
            // Any byte other than 0x01, including 0xFF, is stored as disabled.
            bool isEnabled = message.Data[0x00] == 0x01;

            FeatureData[FeatureSet.AocDualChannel.Enabled].Rows.Add(isEnabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            // The count byte is stored as read, apart from the channel rows below, and both
            // channel rows are added whatever the count says.
            int activeChannels = message.Data[0x00];

            FeatureData[FeatureSet.AocDualChannel.NumberOfActiveChannels].Rows.Add(activeChannels);

            // The loop steps 2 bytes over i = 1 and i = 3. Each channel is high byte first, so
            // Data[3]=0x02 and Data[4]=0x00 give 512.
            for (int i = 0x01; i < 0x04; i += NUMBER_MAX_CHANNELS)
            {
                int channel = (message.Data[i] << FIRST_BYTE_SHIFT) +
                        message.Data[i + 0x01];
                FeatureData[FeatureSet.AocDualChannel.Channels].Rows.Add(channel);
            }
        }
    }
}
