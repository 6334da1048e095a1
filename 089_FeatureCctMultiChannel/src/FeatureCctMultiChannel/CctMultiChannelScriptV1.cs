/*
 * Reads and writes one fixed-layout block of a single memory bank, starting at offset 4, holding
 * default CCT values, a curve count and a fixed number of four-byte curve records. ReadValuesData
 * requests a block sized from NumberMaxCurves and passes the reply to HandleValuesData, which
 * splits it into the DefaultValues, NumberOfCctCurves and CurveRecords tables. Writing sends the
 * caller's raw bytes between an unlock and a lock of the same bank. Subclasses change only
 * NumberMaxCurves, which resizes both the read and the parse.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    public class CctMultiChannelScriptV1 : CctMultiChannelScript
    {
        /// <summary>
        /// Max number of curves that can be saved against the module
        /// </summary>
        private const int NUMBER_MAX_CURVES = 10;
        private const ushort FEATURE_MB = 0xC105;
        private const byte START_ADDR = 0x04;
        private const int FIRST_BYTE_SHIFT = 8;
        private const int STEP_CCT_VALUE = 1;
        private const int STEP_WARM_PERCENTAGE = 2;
        private const int SET_COLD_PERCENTAGE = 3;
        private const int NUMBER_OF_BYTES_DEFAULT_VALUES = 8;
        private const int NUMBER_OF_BYTES_PER_CURVES_VALUES = 4;
        private const int NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE = 1;

        /// <summary>
        /// Create an instance of the Cct Multi Channel feature script
        /// </summary>
        /// <param name="commManager">Reference to the Communication manager</param>
        public CctMultiChannelScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Virtual so a subclass can change the slot count; both the read length and the parse loop
        /// follow it.
        /// </summary>
        public virtual int NumberMaxCurves => NUMBER_MAX_CURVES;

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>(new[] { FEATURE_MB });
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            // For V1 this is 8 + 1 + 10 * 4 = 49 bytes; because of the byte cast, the total must
            // stay at 255 or less, which means at most 61 curves.
            var memoryBankLength = (byte) (NUMBER_OF_BYTES_DEFAULT_VALUES + NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE + NumberMaxCurves * NUMBER_OF_BYTES_PER_CURVES_VALUES);
            ReadMemoryBank(FEATURE_MB, START_ADDR, memoryBankLength, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);

            WriteMemoryBank(FEATURE_MB, START_ADDR, values, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            // This is the last byte index of the block, 48 for V1.
            var maxAddr = NumberMaxCurves * NUMBER_OF_BYTES_PER_CURVES_VALUES + NUMBER_OF_BYTES_DEFAULT_VALUES;

            // Two-byte values are high byte first, so bytes 0x0A and 0x8C give 2700.
            var minCct = (message.Data[0] << FIRST_BYTE_SHIFT) + message.Data[1];
            var maxCct = (message.Data[2] << FIRST_BYTE_SHIFT) + message.Data[3];
            var cctValue = (message.Data[4] << FIRST_BYTE_SHIFT) + message.Data[5];
            var warmEfficacy = message.Data[6];
            var coldEfficacy = message.Data[7];
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Rows.Add(minCct, maxCct, cctValue, warmEfficacy, coldEfficacy);

            // Byte 8 holds the curve count, stored as read; it does not limit how many records the
            // loop below parses.
            var numberOfCctCurves = message.Data[NUMBER_OF_BYTES_DEFAULT_VALUES];
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Rows.Add(numberOfCctCurves);

            var currentAddr = NUMBER_OF_BYTES_DEFAULT_VALUES + NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE;

            // Records start at byte 9 and step by 4 (9, 13, ..., 45 for V1), so every one of the
            // NumberMaxCurves slots becomes a row, the last reading bytes 45 to 48.
            while (currentAddr <= maxAddr)
            {
                var curveValue = (message.Data[currentAddr] << FIRST_BYTE_SHIFT) + message.Data[currentAddr + STEP_CCT_VALUE];
                var warmPercentage = message.Data[currentAddr + STEP_WARM_PERCENTAGE];
                var coldPercentage = message.Data[currentAddr + SET_COLD_PERCENTAGE];
                FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Rows.Add(curveValue, warmPercentage, coldPercentage);

                currentAddr += NUMBER_OF_BYTES_PER_CURVES_VALUES;
            }
        }
    }
}
