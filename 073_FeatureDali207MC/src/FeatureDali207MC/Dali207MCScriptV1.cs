using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Dali207MC script class for reading and writing DALI 207 advanced device configuration (Version 1).
    /// </summary>
    public class Dali207MCScriptV1 : Dali207MCScript
    {
        /// <summary>
        /// Every read and write in this class goes through this one memory bank, and it is the only
        /// bank reported by UsedMemoryBanks.
        /// </summary>
        private const ushort FEATURE_MB = 0xC10B;

        /// <summary>
        /// Channel data starts at offset 0x4 of the bank, and both read paths start here.
        /// </summary>
        private const byte FIRST_ADDRESS = 0x4;
        /// <summary>
        /// Each channel takes two bytes, so channel two starts at 0x4 + 2 = 0x6 and channel three
        /// at 0x8.
        /// </summary>
        private const byte FIRST_CHANNEL_NUMBER_OF_BYTES = 0x2;

        /// <summary>
        /// Six bytes is three channels of two bytes each, from 0x4 up to 0x9.
        /// </summary>
        private const byte NUMBER_OF_BYTES = 0x6;

        private const byte SECOND_CHANNEL_WRITE_ADDRESS = 0x6;
        private const byte SECOND_CHANNEL_NUMBER_OF_BYTES = 0x2;

        private const byte THIRD_CHANNEL_WRITE_ADDRESS = 0x8;
        private const byte THIRD_CHANNEL_NUMBER_OF_BYTES = 0x2;

        /// <summary>
        /// Specifies the variable parts of the messages based on the feature and the vendor properties.
        /// </summary>
        /// <param name="commManager"></param>
        public Dali207MCScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Used on the networknode for the script class to retreive the different Memory banks needed.
        /// </summary>
        /// <returns></returns>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { FEATURE_MB };
        }

        #region Read

        /// <summary>
        /// Reading the values from the node. 
        /// Specifies all the variable parts of the message.
        /// </summary>
        /// <param name="node"></param>
        protected override void ReadValuesData(NetworkNode node)
        {
            // The reply is decoded as fast fade time and dimming curve pairs, so Data[0..5] must
            // hold all six bytes in channel order.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, DecodeReadMessage, node);
        }

        /// <summary>
        /// Reading the channel values from the node. 
        /// </summary>
        /// <param name="node"></param>
        protected override void ReadChannelValuesData(NetworkNode node)
        {
            // This reads the same six bytes as ReadValuesData, but only Data[0..2] are decoded
            // into the channel settings tables.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, DecodeChannelReadMessage, node);
        }

        #endregion Read

        #region Write

        /// <summary>
        /// Writing the write messages to the right addresses. 
        /// </summary>
        /// <param name="values"></param>
        /// <param name="node"></param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked before the write and locked again afterwards. If the write
            // throws, LockMemoryBank is not reached.
            UnlockMemoryBank(FEATURE_MB, node);
            // The write starts at the channel one offset and covers values.Length bytes, so a
            // longer array also overwrites the bytes of the following channels.
            WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// /// Writing the write messages for the second channel to the right addresses. 
        /// </summary>
        /// <param name="values"></param>
        /// <param name="node"></param>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // This is the second channel's two-byte slot, 0x6 to 0x7.
            WriteMemoryBank(FEATURE_MB, SECOND_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writing the write messages for the third channel to the right addresses.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="node"></param>
        protected override void WriteThirdChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // This is the third channel's two-byte slot, 0x8 to 0x9.
            WriteMemoryBank(FEATURE_MB, THIRD_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writing the write messages for the fourth channel to the right addresses.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="node"></param>
        protected override void WriteFourthChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // 0xA is the slot just after the third channel (0x8 + 2). It lies outside the six
            // bytes that the read methods fetch.
            WriteMemoryBank(FEATURE_MB, 0xA, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        #endregion Write

        #region Decide Message

        /// <summary>
        /// Decoding the read messages of the advanced configuration view.
        /// </summary>
        /// <param name="message"></param>
        private void DecodeReadMessage(CommunicationMessage message)
        {
            // Each byte becomes a new row rather than replacing one, so repeated reads add more
            // rows.
            FeatureData[Utility.FeatureSet.Dali207MC.Channel1FastFadeTimeMC].Rows.Add(message.Data[0]);
            FeatureData[Utility.FeatureSet.Dali207MC.Channel1DimmingCurveMC].Rows.Add(message.Data[1]);
            FeatureData[Utility.FeatureSet.Dali207MC.Channel2FastFadeTimeMC].Rows.Add(message.Data[2]);
            FeatureData[Utility.FeatureSet.Dali207MC.Channel2DimmingCurveMC].Rows.Add(message.Data[3]);
            FeatureData[Utility.FeatureSet.Dali207MC.Channel3FastFadeTimeMC].Rows.Add(message.Data[4]);
            FeatureData[Utility.FeatureSet.Dali207MC.Channel3DimmingCurveMC].Rows.Add(message.Data[5]);
        }

        /// <summary>
        /// Decodeing the read messages of the channel configuration view.
        /// </summary>
        /// <param name="message"></param>
        private void DecodeChannelReadMessage(CommunicationMessage message)
        {
            // Data[0..2] here are the same bank bytes that DecodeReadMessage treats as fast fade
            // time and dimming curve for channels one and two.
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC].Rows.Add(message.Data[0]);
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC].Rows.Add(message.Data[1]);
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC].Rows.Add(message.Data[2]);
        }
        #endregion Decide Message
    }
}
