/*
 * Holds per-node diagnostics state and fills it from device memory-bank reads. ReadAllDiagnostics
 * resets the NTC values and empties the four value lists, then hands control to the subclass
 * through ReadSpecificDiagnostics. The protected Read helpers either issue a ReadMemoryBank
 * request, whose callback parses 16-bit values from the reply, or mark a histogram as creatable
 * when the needed values are already present. Calling the Set methods first with non-null values
 * lets those helpers skip the device read. BuildBinHistogram slices raw driver data into
 * fixed-width bins with display names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

namespace FeatureDiagnostics
{
    public abstract partial class DiagnosticsScript : FeatureScript
    {
        /// <summary>
        /// Memory bank numbers and byte addresses for the requests below; each response callback
        /// compares the reply address with the same constant and ignores any other.
        /// </summary>
        private const ushort MTP_MB = 0xCF06;
        private const ushort LED_PRODUCT_PROPERTIES_MB = 0xCF32;
        private const byte NTC_CHARACTERISTICS_ADDRESS = 0x0D;
        private const byte CURRENT_AND_VOLTAGE_ADDRESS = 0x06;
        private const byte HISTOGRAM_CONFIGURATION_ADDRESS = 0x16;
        /// <summary>
        /// FeatureAvailable reports data as unavailable only when every byte equals this value.
        /// </summary>
        private const int FEATURE_NOT_AVAILABLE_VALUE_PER_BYTE = 255;

        /// <summary>
        /// These three are written only by SetDriverParameters, SetMainsParameters and
        /// ReadMtpHistogramResponse; null means no value was supplied.
        /// </summary>
        protected int? DriverBeta { get; private set; }
        protected int? DriverR { get; private set; }
        protected int? DiagnosticsBinSetNumber { get; private set; }
        protected int? MainsStartingVoltage { get; set; }
        protected int? MainsNominalLowVoltage { get; set; }
        protected int? MainsNominalHighVoltage { get; set; }
        protected int? MainsPerformanceLowVoltage { get; set; }
        protected int? MainsPerformanceHighVoltage { get; set; }

        /// <summary>
        /// Set to true by the Read helpers or their callbacks; ReadAllDiagnostics does not reset
        /// them.
        /// </summary>
        protected bool CanCreateMainsVoltageHistogram { get; set; }
        protected bool CanCreateLedCurrentHistogram { get; set; }
        protected bool CanCreateLedVoltageHistogram { get; set; }

        /// <summary>
        /// Reset to 0 by ReadAllDiagnostics and filled by ReadLedProductPropertiesResponse.
        /// </summary>
        protected int LedModuleBeta { get; set; }
        protected int LedModuleR { get; set; }

        /// <summary>
        /// When both are non-null, ReadDeviceProperties uses them instead of reading the device.
        /// </summary>
        protected int? MaximumNominalCurrent { get; set; }
        protected int? MaximumLedVoltage { get; set; }

        /// <summary>
        /// The lists must be assigned before ReadAllDiagnostics or GetAllDiagnosticsValues runs,
        /// since both dereference them.
        /// </summary>
        protected IList<SingleDiagnosticsValue> SingleDiagnosticsValues { get; set; }
        protected IList<TimeDiagnosticsValue> TimeDiagnosticsValues { get; set; }
        protected IList<BitDiagnosticsValue> BitDiagnosticsValues { get; set; }
        protected IList<ListDiagnosticsValue> ListDiagnosticsValues { get; set; }

        /// <summary>
        /// Called by ReadAllDiagnostics only after the lists are cleared, so implementations start
        /// from empty lists.
        /// </summary>
        protected abstract void ReadSpecificDiagnostics(NetworkNode node);

        internal IList<DiagnosticsValue> GetAllDiagnosticsValues()
        {
            // Capacity is the summed count, and the result keeps the order single, time, bit, then
            // list values.
            var diagnosticsValues = new List<DiagnosticsValue>(SingleDiagnosticsValues.Count + 
                                                               TimeDiagnosticsValues.Count + 
                                                               BitDiagnosticsValues.Count + 
                                                               ListDiagnosticsValues.Count);

            diagnosticsValues.AddRange(SingleDiagnosticsValues);
            diagnosticsValues.AddRange(TimeDiagnosticsValues);
            diagnosticsValues.AddRange(BitDiagnosticsValues);
            diagnosticsValues.AddRange(ListDiagnosticsValues);

            return diagnosticsValues;
        }

        internal void ReadAllDiagnostics(NetworkNode node)
        {
            LedModuleBeta = default;
            LedModuleR = default;
            SingleDiagnosticsValues.Clear();
            TimeDiagnosticsValues.Clear();
            BitDiagnosticsValues.Clear();
            ListDiagnosticsValues.Clear();
            ReadSpecificDiagnostics(node);
        }

        internal void SetDriverParameters(int? betaValue, int? resistanceValue)
        {
            DriverBeta = betaValue;
            DriverR = resistanceValue;
        }

        internal void SetMaximumLedRatings(int? maximumNominalCurrent, int? maximumLedVoltage)
        {
            MaximumNominalCurrent = maximumNominalCurrent;
            MaximumLedVoltage = maximumLedVoltage;
        }

        internal void SetMainsParameters(int? binSetValue, int? mainsStartingVoltage, int? mainsNominalLowVoltage,
            int? mainsNominalHighVoltage, int? mainsPerformanceLowVoltage, int? mainsPerformanceHighVoltage)
        {
            DiagnosticsBinSetNumber = binSetValue;
            MainsStartingVoltage = mainsStartingVoltage;
            MainsNominalLowVoltage = mainsNominalLowVoltage;
            MainsNominalHighVoltage = mainsNominalHighVoltage;
            MainsPerformanceLowVoltage = mainsPerformanceLowVoltage;
            MainsPerformanceHighVoltage = mainsPerformanceHighVoltage;
        }

        /// <summary>
        /// driverData must hold at least numberOfBins times numberOfBytesInBin bytes, and
        /// displayableBinRanges at least numberOfBins entries, or the copy or indexing throws.
        /// </summary>
        internal List<DiagnosticsValueListItem> BuildBinHistogram(byte[] driverData, int numberOfBins, int numberOfBytesInBin,
            List<HistogramBinRange> displayableBinRanges)
        {
            byte[] binBytes;

            var histogram = new List<DiagnosticsValueListItem>();
            for (var i = 0; i < numberOfBins; i++)
            {
                var binItem = new DiagnosticsValueListItem
                {
                    DisplayName = FormatBinNames(displayableBinRanges[i])
                };

                binBytes = new byte[numberOfBytesInBin];
                // Bin i starts at byte i times numberOfBytesInBin; with 2-byte bins, bin 3 copies
                // bytes 6 and 7.
                Array.Copy(driverData, i * numberOfBytesInBin, binBytes, 0x00, numberOfBytesInBin);

                // The unsigned result is cast to int, so a bin wider than the int range would not
                // keep its value.
                binItem.DriverValue = (int)Utility.Conversion.ToUInt(binBytes);
                histogram.Add(binItem);
            }

            return histogram;

        }

        protected void ReadNtcCharacteristics(NetworkNode node)
        {
            // Reads four bytes, which the callback splits into two 16-bit values for beta and R.
            ReadMemoryBank(LED_PRODUCT_PROPERTIES_MB, NTC_CHARACTERISTICS_ADDRESS, 0x04, ReadLedProductPropertiesResponse, node);
        }

        protected void ReadDeviceProperties(NetworkNode node)
        {
            // A device read happens only if either rating is missing; otherwise the flags are set
            // without contacting the node.
            if ((MaximumNominalCurrent == null) || (MaximumLedVoltage == null))
            {
                ReadMemoryBank(MTP_MB, CURRENT_AND_VOLTAGE_ADDRESS, 0x04, 
                    ReadLedNominalCurrentAndVoltageResponse, node);
            }
            else
            {
                CanCreateLedCurrentHistogram = true;
                CanCreateLedVoltageHistogram = true;
            } 
        }

        protected void ReadDeviceHistogramProperties(NetworkNode node)
        {
            if (!FeatureAvailable(MainsStartingVoltage, MainsNominalLowVoltage, MainsPerformanceLowVoltage,
                MainsNominalHighVoltage, MainsPerformanceHighVoltage))
            {
                // Reads 0x40 bytes of histogram configuration; the callback uses bytes 0x00 to
                // 0x09 and 0x0F.
                ReadMemoryBank(MTP_MB, HISTOGRAM_CONFIGURATION_ADDRESS, 0x40, ReadMtpHistogramResponse, node);
            }
            else
            {
                CanCreateMainsVoltageHistogram = true;
            }
        }

        protected bool FeatureAvailable(byte[] data)
        {
            // For example, {0xFF, 0xFF} gives false and {0xFF, 0x10} gives true; an empty array
            // also gives false, because All is true on no elements.
            return data.All(byteValue => byteValue == FEATURE_NOT_AVAILABLE_VALUE_PER_BYTE) == false;
        }

        private string FormatBinNames(HistogramBinRange binRange)
        {
            // A missing lower bound yields "< upper", a missing upper bound "> lower"; only a
            // range with both bounds uses the localized format.
            if (binRange.LowerBound == null)
            {
                return $"< {binRange.UpperBound}";
            }

            if (binRange.UpperBound == null)
            {
                return $"> {binRange.LowerBound}";
            }

            return string.Format(Strings.LocalizedText5, binRange.LowerBound, binRange.UpperBound);
        }

        private void ReadMtpHistogramResponse(CommunicationMessage message)
        {
            if (message.Result != Result.OK || message.Addr != HISTOGRAM_CONFIGURATION_ADDRESS)
            {
                return;
            }

            // The reply is big-endian: bytes 0 and 1 give the starting voltage, 2 to 3 nominal
            // low, 4 to 5 nominal high, 6 to 7 performance low, 8 to 9 performance high; for
            // example, 0x00 and 0xE6 give 230.
            CanCreateMainsVoltageHistogram = true;
            MainsNominalLowVoltage = (message.Data[0x02] << 0x08) | message.Data[0x03];
            MainsNominalHighVoltage = (message.Data[0x04] << 0x08) | message.Data[0x05];
            MainsStartingVoltage = (message.Data[0x00] << 0x08) | message.Data[0x01];
            MainsPerformanceLowVoltage = (message.Data[0x06] << 0x08) | message.Data[0x07];
            MainsPerformanceHighVoltage = (message.Data[0x08] << 0x08) | message.Data[0x09];
            // The bin set number is the single byte at offset 0x0F.
            DiagnosticsBinSetNumber = message.Data[0x0F];
        }

        private void ReadLedProductPropertiesResponse(CommunicationMessage message)
        {
            // A failed read or a reply for another address leaves the NTC values unchanged.
            if (message.Result != Result.OK || message.Addr != NTC_CHARACTERISTICS_ADDRESS)
            {
                return;
            }

            // The first byte is the high byte, so 0x0F and 0xA0 give a beta of 4000.
            LedModuleBeta = (message.Data[0x00] << 0x08) | message.Data[0x01];
            LedModuleR = (message.Data[0x02] << 0x08) | message.Data[0x03];
        }

        private void ReadLedNominalCurrentAndVoltageResponse(CommunicationMessage message)
        {
            // A failed read or a reply for another address leaves the ratings and the histogram
            // flags unchanged.
            if (message.Result != Result.OK || message.Addr != CURRENT_AND_VOLTAGE_ADDRESS)
            {
                return;
            }

            // The flags are set before the ratings are parsed.
            CanCreateLedCurrentHistogram = true;
            CanCreateLedVoltageHistogram = true;
            // Same big-endian layout: 0x01 and 0x2C give a current of 300.
            MaximumNominalCurrent = (message.Data[0x00] << 0x08) | message.Data[0x01];
            MaximumLedVoltage = (message.Data[0x02] << 0x08) | message.Data[0x03];
        }
    }
}
