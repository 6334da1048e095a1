using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureDiagnostics
{
    /// <summary>
    /// What the bin sets share. The mains voltage bins lie between the device's five mains
    /// voltages. The fixed bin limits of the bin sets (temperature, LED current and LED voltage
    /// bins, and the mains bins when the voltages are not known) are not in the code: asking for
    /// them throws NotSupportedException naming the strategy and the histogram.
    /// </summary>
    internal abstract class BinRangesStrategyBase : IDiagnosticsBinRangesStrategy
    {
        public List<HistogramBinRange> GetDriverTemperatureStartUpBins(bool isOutdoor)
        {
            throw MissingLimits("the driver start-up temperature histogram");
        }

        public List<HistogramBinRange> GetDriverTemperatureSteadyStateBins(bool isOutdoor)
        {
            throw MissingLimits("the driver steady-state temperature histogram");
        }

        public List<HistogramBinRange> GetModuleTemperatureSteadyStateBins(bool isOutdoor)
        {
            throw MissingLimits("the LED module steady-state temperature histogram");
        }

        public List<HistogramBinRange> GetLedCurrentBins(int? maximumNominalCurrent)
        {
            throw MissingLimits("the LED current histogram");
        }

        public List<HistogramBinRange> GetLedVoltageBins(int? maximumLedVoltage)
        {
            throw MissingLimits("the LED voltage histogram");
        }

        /// <summary>
        /// The five voltages, lowest first, bound six bins: below the lowest, between each pair of
        /// neighbours and above the highest. For example 100, 198, 220, 240 and 264 V give
        /// &lt; 100, 100 - 198, 198 - 220, 220 - 240, 240 - 264 and &gt; 264.
        /// </summary>
        public List<HistogramBinRange> GetMainsVoltageBins(int? startingVoltage, int? nominalLowVoltage, int? nominalHighVoltage,
            int? performanceLowVoltage, int? performanceHighVoltage)
        {
            var limits = new[] { startingVoltage, nominalLowVoltage, nominalHighVoltage, performanceLowVoltage, performanceHighVoltage };
            if (limits.Any(limit => !limit.HasValue))
            {
                throw MissingLimits("the mains voltage histogram without the device's mains voltages");
            }

            var sorted = limits.OrderBy(limit => limit).ToList();
            var bins = new List<HistogramBinRange> { new HistogramBinRange(null, sorted[0]) };
            for (var i = 1; i < sorted.Count; i++)
            {
                bins.Add(new HistogramBinRange(sorted[i - 1], sorted[i]));
            }

            bins.Add(new HistogramBinRange(sorted[sorted.Count - 1], null));
            return bins;
        }

        private NotSupportedException MissingLimits(string histogram)
        {
            return new NotSupportedException($"{GetType().Name}: the bin limits of {histogram} are not in the code.");
        }
    }

    /// <summary>
    /// Bin set 1.
    /// </summary>
    internal class LegacyBinRangesStrategy : BinRangesStrategyBase
    {
    }

    /// <summary>
    /// Bin set 2.
    /// </summary>
    internal class StandardBinRangesStrategy : BinRangesStrategyBase
    {
    }

    /// <summary>
    /// Bin set 3.
    /// </summary>
    internal class ExtendedBinRangesStrategy : BinRangesStrategyBase
    {
    }

    /// <summary>
    /// Any other or an unknown bin set.
    /// </summary>
    internal class FallbackBinRangesStrategy : BinRangesStrategyBase
    {
    }

    /// <summary>
    /// The LED diagnostics script version 1, for any bin set but 2 and 3.
    /// </summary>
    internal class DiagnosticsBinRangesStrategyLedScriptV1 : BinRangesStrategyBase
    {
    }
}
