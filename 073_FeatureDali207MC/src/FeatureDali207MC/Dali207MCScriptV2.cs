using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Class implements logic for "DALI 207MC" feature V2.
    /// </summary>
    public class Dali207MCScriptV2 : Dali207MCScriptV1
    {
        /// <summary>
        /// Default Feature ID.
        /// </summary>
        private const ushort FEATURE_MB = 0xC10B;


        /// <summary>
        /// First address for reading channel data.
        /// </summary>
        private const byte FIRST_ADDRESS = 4;

        /// <summary>
        /// Number of bytes in memory bank for first channel.
        /// </summary>
        private const byte FIRST_CHANNEL_NUMBER_OF_BYTES = 2;

        /// <summary>
        /// Number of bytes for read memory bank.
        /// </summary>
        private const byte NUMBER_OF_BYTES = 8;

        /// <summary>
        /// Address for read and write for second channel of feature.
        /// </summary>
        private const byte SECOND_CHANNEL_WRITE_ADDRESS = 6;

        /// <summary>
        /// Number of bytes in memory bank for second channel.
        /// </summary>
        private const byte SECOND_CHANNEL_NUMBER_OF_BYTES = 2;

        /// <summary>
        /// Address for read and write for third channel of feature.
        /// </summary>
        private const byte THIRD_CHANNEL_WRITE_ADDRESS = 8;

        /// <summary>
        /// Number of bytes in memory bank for third channel.
        /// </summary>
        private const byte THIRD_CHANNEL_NUMBER_OF_BYTES = 2;

        /// <summary>
        /// Address for read and write for fourth channel of feature.
        /// </summary>
        private const byte Fourth_CHANNEL_WRITE_ADDRESS = 10;

        /// <summary>
        /// Number of bytes in memory bank for fourth channel.
        /// </summary>
        private const byte Fourth_CHANNEL_NUMBER_OF_BYTES = 2;
        #region Constructor

        /// <summary>
        /// Initializes the new instance of <see cref="Dali207MCScriptV2"/> class.
        /// </summary>
        /// <param name="commManager"> Communication interface. </param>
        public Dali207MCScriptV2(ICommunicationManager commManager) : base(commManager)
        {

        }

        #endregion

        #region IDeviceLayerFeature inherited methods

        /// <summary>
        /// Gets all memory banks used by feature.
        /// </summary>
        /// <returns>List of memory banks.</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { FEATURE_MB };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method for set features to node.
        /// </summary>
        /// <param name="node">The selected node.</param>
        protected override void ReadValuesData(NetworkNode node)
        {
            // Reads from address 4 for 8 bytes, so addresses 4 to 11 come back in one message.
            // That covers all four channels' two-byte blocks at 4, 6, 8 and 10. NUMBER_OF_BYTES
            // must grow if another channel is added past address 11.
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, ProcessReceivedValuesData, node);
        }

        /// <summary>
        /// Method for channel set feature in node.
        /// </summary>
        /// <param name="node">The selected node.</param>
        protected override void ReadChannelValuesData(NetworkNode node)
        {
            // Reads the same eight-byte span as ReadValuesData but hands the result to a different
            // handler, so both reads hit the device with one request each.
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, ProcessReceivedChannelValuesData, node);
        }

        /// <summary>
        /// Method for write data.
        /// </summary>
        /// <param name="values">The data for write.</param> 
        /// <param name="node">The selected node.</param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked before the write and locked again right after. If the unlock is
            // left out, the device will not accept the write. If the lock is left out, the bank
            // stays open for later writes.
            base.UnlockMemoryBank(FEATURE_MB, node);
            // The first channel's block starts at FIRST_ADDRESS (4), the same address the reads
            // start from. The length of values is not checked here, so a longer array runs on into
            // the next channel's bytes.
            base.WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Method for Write data for secondChannel.
        /// </summary>
        /// <param name="values">The data for write.</param>
        /// <param name="node">The selected node.</param>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkNode node)
        {
            base.UnlockMemoryBank(FEATURE_MB, node);
            // The second channel's block starts at 6, directly after the first channel's two bytes
            // at 4 and 5.
            base.WriteMemoryBank(FEATURE_MB, SECOND_CHANNEL_WRITE_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }
        /// <summary>
        /// Method for Write data for thirdChannel.
        /// </summary>
        /// <param name="values">The data for write.</param> 
        /// <param name="node">The selected node.</param>
        protected override void WriteThirdChannelValuesData(byte[] values, NetworkNode node)
        {
            base.UnlockMemoryBank(FEATURE_MB, node);
            // The third channel's block starts at 8, after the second channel's bytes at 6 and 7.
            base.WriteMemoryBank(FEATURE_MB, THIRD_CHANNEL_WRITE_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }
        /// <summary>
        /// Method for Write data for fourthChannel.
        /// </summary>
        /// <param name="values">The data for write.</param> 
        /// <param name="node">The selected node.</param>
        protected override void WriteFourthChannelValuesData(byte[] values, NetworkNode node)
        {
            base.UnlockMemoryBank(FEATURE_MB, node);
            // The fourth channel's block starts at 10, and its bytes at 10 and 11 are the last
            // ones covered by the eight-byte read from 4.
            base.WriteMemoryBank(FEATURE_MB, Fourth_CHANNEL_WRITE_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Stores fade times and dimming curves of all channels from the received message.
        /// </summary>
        /// <param name="message">The received message.</param>
        private void ProcessReceivedValuesData(CommunicationMessage message)
        {
            // Each table gets one new row per received message, so repeated reads add rows rather
            // than replacing earlier ones. The Data indexes must match where each value sits in
            // the read span.
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel1FastFadeTimeMC].Rows, message.Data[FeatureConfig.lp(2)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel1DimmingCurveMC].Rows, message.Data[FeatureConfig.lp(3)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel2FastFadeTimeMC].Rows, message.Data[FeatureConfig.lp(4)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel2DimmingCurveMC].Rows, message.Data[FeatureConfig.lp(0)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel3FastFadeTimeMC].Rows, message.Data[FeatureConfig.lp(1)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel3DimmingCurveMC].Rows, message.Data[FeatureConfig.lp(11)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel4FastFadeTimeMC].Rows, message.Data[FeatureConfig.lp(9)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.Channel4DimmingCurveMC].Rows, message.Data[FeatureConfig.lp(12)]);
        }

        /// <summary>
        /// Stores settings of all channels from the received message.
        /// </summary>
        /// <param name="message">The received message.</param>
        private void ProcessReceivedChannelValuesData(CommunicationMessage message)
        {
            // These four tables are filled from the same eight-byte span as the fade time and
            // curve tables, just with a different set of indexes.
            AddValue(base.FeatureData[FeatureSet.Dali207MC.ChannelOneSettingsMC].Rows, message.Data[FeatureConfig.lp(2)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.ChannelTwoSettingsMC].Rows, message.Data[FeatureConfig.lp(3)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.ChannelThreeSettingsMC].Rows, message.Data[FeatureConfig.lp(4)]);
            AddValue(base.FeatureData[FeatureSet.Dali207MC.ChannelFourSettingsMC].Rows, message.Data[FeatureConfig.lp(0)]);
        }

        /// <summary>
        /// Adds a row holding the given value to the given rows.
        /// </summary>
        /// <param name="rows">The rows to add to.</param>
        /// <param name="value">The value of the new row.</param>
        private static void AddValue(DataRowCollection rows, object value)
        {
            // The row array's length must match the column count of the target table, or rows.Add
            // rejects it. The other cells of the row stay null.
            object[] row = new object[FeatureConfig.lp(3)];
            row[FeatureConfig.lp(2)] = value;
            // An object array passed to DataRowCollection.Add fills the new row's columns in
            // order.
            rows.Add(row);
        }

        #endregion

    }
}
