using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Conversions and bin ranges shared by the diagnostics scripts and data handlers.
    /// </summary>
    internal static class DiagnosticsUtility
    {
        /// <summary>
        /// Converts an NTC reading, the thermistor's resistance in ohms, to degrees Celsius with
        /// the thermistor's beta and its resistance at 25 °C: a reading equal to that resistance
        /// gives 25. Without beta or resistance there is no temperature.
        /// </summary>
        internal static long? GetTemperature(int reading, int? beta, int? resistance)
        {
            if (!beta.HasValue || !resistance.HasValue)
            {
                return null;
            }

            return Calculation.ResistanceToTemperature(reading, beta.Value, resistance.Value);
        }

        /// <summary>
        /// Converts bin ranges given as NTC readings to degrees Celsius, bound by bound.
        /// </summary>
        internal static List<HistogramBinRange> GetTemperatureHistogramRange(List<HistogramBinRange> ranges, int? beta, int? resistance)
        {
            return ranges.Select(range => new HistogramBinRange(ToTemperature(range.LowerBound, beta, resistance),
                ToTemperature(range.UpperBound, beta, resistance))).ToList();
        }

        #region Bin ranges of the LED diagnostics script version 1

        internal static List<HistogramBinRange> GetStartupTemperatureHistogramRange(int? binSet)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetDriverTemperatureStartUpBins(false);
        }

        internal static List<HistogramBinRange> GetModuleTemperatureHistogramRange(int? binSet)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetModuleTemperatureSteadyStateBins(false);
        }

        internal static List<HistogramBinRange> GetDriverTemperatureHistogramRange(int? binSet)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetDriverTemperatureSteadyStateBins(false);
        }

        internal static List<HistogramBinRange> GetCurrentHistogramRange(int? binSet, int? maximumNominalCurrent)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetLedCurrentBins(maximumNominalCurrent);
        }

        internal static List<HistogramBinRange> GetLedVoltageHistogramRange(int? binSet, int? maximumLedVoltage)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetLedVoltageBins(maximumLedVoltage);
        }

        /// <summary>
        /// Version 1 gives no mains voltages, so its mains bins are the fixed ones of the bin set.
        /// </summary>
        internal static List<HistogramBinRange> GetMainsHistogramRange(int? binSet)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, true).GetMainsVoltageBins(null, null, null, null, null);
        }

        #endregion

        #region Bin ranges of the LED diagnostics subsets

        internal static List<HistogramBinRange> GetDriverTemperatureStartUpBins(int? binSet, bool isOutdoor)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetDriverTemperatureStartUpBins(isOutdoor);
        }

        internal static List<HistogramBinRange> GetDriverTemperatureSteadyStateBins(int? binSet, bool isOutdoor)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetDriverTemperatureSteadyStateBins(isOutdoor);
        }

        internal static List<HistogramBinRange> GetModuleTemperatureSteadyStateBins(int? binSet, bool isOutdoor)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetModuleTemperatureSteadyStateBins(isOutdoor);
        }

        internal static List<HistogramBinRange> GetLedCurrentBins(int? binSet, int? maximumNominalCurrent)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetLedCurrentBins(maximumNominalCurrent);
        }

        internal static List<HistogramBinRange> GetLedVoltageBins(int? binSet, int? maximumLedVoltage)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetLedVoltageBins(maximumLedVoltage);
        }

        internal static List<HistogramBinRange> GetMainsVoltageBins(int? binSet, int? startingVoltage, int? nominalLowVoltage,
            int? nominalHighVoltage, int? performanceLowVoltage, int? performanceHighVoltage)
        {
            return BinRangesStrategyFactory.CreateBinRangesStrategy(binSet).GetMainsVoltageBins(startingVoltage, nominalLowVoltage,
                nominalHighVoltage, performanceLowVoltage, performanceHighVoltage);
        }

        /// <summary>
        /// Which device and family types are outdoor drivers is not in the code.
        /// </summary>
        internal static bool GetIsOutdoor(List<DeviceType> deviceTypes, int? familyType)
        {
            throw new NotSupportedException("DiagnosticsUtility.GetIsOutdoor: which device and family types are outdoor drivers is not in the code.");
        }

        #endregion

        /// <summary>
        /// Only the mains voltage histogram gets comments, and their texts are not in the code, so
        /// values holding it throw NotSupportedException; other values get no comments.
        /// </summary>
        internal static void PopulateMainPowerComments(IList<DiagnosticsValue> values)
        {
            if (values.Any(value => value is ListDiagnosticsValue && value.DisplayName == DiagnosticsTextResource.MainsVoltageHistogram))
            {
                throw new NotSupportedException("DiagnosticsUtility.PopulateMainPowerComments: the comments of the mains voltage histogram are not in the code.");
            }
        }

        /// <summary>
        /// A reading with every bit of its bytes set (the mask, for example 0xFF for one byte) means
        /// the device does not know the value, so it is marked not available. Values without a
        /// byte count or a numeric reading keep their availability.
        /// </summary>
        internal static void UpdateAvailability(IList<DiagnosticsValue> values)
        {
            foreach (DiagnosticsValue value in values.Where(value => value.NumberOfBytes.HasValue))
            {
                long? reading = value is IDiagnosticsValue typed ? Convert.ToInt64(typed.GetValueObject())
                    : (value as SingleDiagnosticsValue)?.DriverValue ?? (value as TimeDiagnosticsValue)?.DriverValue;
                long mask = (long)(ulong.MaxValue >> (64 - 8 * value.NumberOfBytes.Value));
                if (reading == mask)
                {
                    value.Availability = ValueAvailability.NotAvailable;
                }
            }
        }

        private static int? ToTemperature(int? reading, int? beta, int? resistance)
        {
            return reading.HasValue ? (int?)GetTemperature(reading.Value, beta, resistance) : null;
        }
    }
}
