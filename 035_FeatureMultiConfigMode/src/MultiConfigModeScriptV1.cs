namespace FeatureMultiConfigMode
{
    #region USING

    using System;
    using System.Collections.Generic;
    using Utility;
    using CommLayer;
    using NetworkLayout;
    using FeatureGenerics.Scripts;
    using CommLayerInterface;

    #endregion

    /// <summary>
    ///     Represents the script used to read and write multi configuration data from the networked nodes
    /// </summary>
    public class MultiConfigModeScriptV1 : MultiConfigModeScript
    {
        #region CONSTANTS

        /// <summary>
        /// The configuration flags are read from this bank but never written; only FEATURE_MB is
        /// written.
        /// </summary>
        private const ushort PROPERTY_MB = 0x4F00;
        private const byte PROPERY_FIRST_ADDRESS = 0x15;
        /// <summary>
        /// Two bytes are read: the first holds eight mode flags and the second adds one more flag
        /// in its lowest bit.
        /// </summary>
        private const byte PROPERTY_NUMBER_OF_BYTES = 2;

        private const ushort FEATURE_MB = 0xA100;
        private const byte FIRST_ADDRESS = 4;
        private const byte NUMBER_OF_BYTES = 1;

        #endregion

        /// <summary>
        ///     Initialize a new instance of <see cref="MultiConfigModeScriptV1"/>
        /// </summary>
        /// <param name="commManager">To manage communication with each node</param>
        public MultiConfigModeScriptV1(ICommunicationManager commManager) : base(commManager)
        {

        }

        /// <summary>
        ///     Memory banks used by the FeatureMultiConfigMode
        /// </summary>
        /// <returns>List of memory banks</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // Only the writable feature bank is listed; PROPERTY_MB is read but not reported here.
            return new List<ushort>() { FEATURE_MB };
        }

        /// <summary>
        ///     Read multi configuration values
        /// </summary>
        /// <param name="node">To which read operation is performed</param>
        protected override void ReadValuesData(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, ProcessMultiConfigData, node);
        }

        /// <summary>
        ///     Reads Configuaration data
        /// </summary>
        /// <param name="node">To which read operation is performed</param>
        protected override void ReadConfiguraionValuesData(NetworkNode node)
        {
            ReadMemoryBank(PROPERTY_MB, PROPERY_FIRST_ADDRESS, PROPERTY_NUMBER_OF_BYTES, ProcessMultiConfigurationData, node);
        }

        /// <summary>
        ///     Write multi configuration values
        /// </summary>
        /// <param name="values">Values to be written</param>
        /// <param name="node">To which write operation is performed</param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked before the write and locked again afterwards; the write must
            // stay between these two calls.
            UnlockMemoryBank(FEATURE_MB, node);

            // The values are written from FIRST_ADDRESS onwards, so their length sets how many
            // bytes change.
            WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        ///     Processes the multi configuration values read from the node
        /// </summary>
        /// <param name="message">Message received from the node</param>
        private void ProcessMultiConfigData(CommunicationMessage message)
        {
            // Only the first byte of the reply is kept, which matches the one byte that is
            // requested.
            FeatureData[FeatureSet.MultiConfigMode.ConfigurationMode].Rows.Add(new object[] { message.Data[0] });
        }

        /// <summary>
        ///     Processes the configuration values read from the node
        /// </summary>
        /// <param name="message">Message received from the node</param>
        private void ProcessMultiConfigurationData(CommunicationMessage message)
        {
            // PadLeft keeps eight characters so every index maps to a fixed bit, e.g. 5 gives
            // "00000101", index 7 is bit 0 and index 5 is bit 2.
            string binaryValue = Convert.ToString(message.Data[0], 2).PadLeft(8, '0');
            string[] configValue = new string[binaryValue.Length];

            int index = 0;

            foreach (char c in binaryValue)
            {
                // Convert.ToString with base 2 yields only '0' and '1', so every character passes
                // this check and index reaches 8.
                if (Char.IsDigit(c))
                {
                    configValue[index] = c.ToString();
                    index++;
                }
            }

            // String index 7 is the least significant bit, so each flag below takes one bit from
            // bit 0 up to bit 7 at index 0.
            byte oneOf207 = Byte.Parse(configValue[7]);
            FeatureData[FeatureSet.MultiConfigMode.OneOf207].Rows.Add(new object[] { oneOf207 });

            byte twoOf207 = Byte.Parse(configValue[6]);
            FeatureData[FeatureSet.MultiConfigMode.TwoOf207].Rows.Add(new object[] { twoOf207 });

            byte threeOf207 = Byte.Parse(configValue[5]);
            FeatureData[FeatureSet.MultiConfigMode.ThreeOf207].Rows.Add(new object[] { threeOf207 });

            byte fourOf207 = Byte.Parse(configValue[4]);
            FeatureData[FeatureSet.MultiConfigMode.FourOf207].Rows.Add(new object[] { fourOf207 });

            byte oneOf209TC = Byte.Parse(configValue[3]);
            FeatureData[FeatureSet.MultiConfigMode.OneOf209TC].Rows.Add(new object[] { oneOf209TC });

            byte twoOf209TC = Byte.Parse(configValue[2]);
            FeatureData[FeatureSet.MultiConfigMode.TwoOf209TC].Rows.Add(new object[] { twoOf209TC });

            byte oneOf209RGBWAF = Byte.Parse(configValue[1]);
            FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAF].Rows.Add(new object[] { oneOf209RGBWAF });

            byte oneOf209RGBWAFPlusXY = Byte.Parse(configValue[0]);
            FeatureData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY].Rows.Add(new object[] { oneOf209RGBWAFPlusXY });

            // The second byte needs Data to hold at least two bytes, which the two-byte read asks
            // for.
            string secondBinaryValue = Convert.ToString(message.Data[1], 2).PadLeft(8, '0');
            string[] secondConfigValue = new string[secondBinaryValue.Length];

            int secondIndex = 0;

            foreach (char c in secondBinaryValue)
            {
                secondConfigValue[secondIndex] = c.ToString();
                secondIndex++;
            }

            // Only the lowest bit of the second byte is used; its other seven bits are ignored.
            byte oneOf207PlusOneOf209TC = Byte.Parse(secondConfigValue[7]);

            FeatureData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].Rows.Add(new object[] { oneOf207PlusOneOf209TC });
        }

    }
}
