using System.Collections.Generic;

namespace FeatureDiagnostics
{
    /// <summary>
    /// The bin ranges of the diagnostics histograms of one bin set.
    /// </summary>
    internal interface IDiagnosticsBinRangesStrategy
    {
        List<HistogramBinRange> GetDriverTemperatureStartUpBins(bool isOutdoor);

        List<HistogramBinRange> GetDriverTemperatureSteadyStateBins(bool isOutdoor);

        List<HistogramBinRange> GetModuleTemperatureSteadyStateBins(bool isOutdoor);

        List<HistogramBinRange> GetLedCurrentBins(int? maximumNominalCurrent);

        List<HistogramBinRange> GetLedVoltageBins(int? maximumLedVoltage);

        List<HistogramBinRange> GetMainsVoltageBins(int? startingVoltage, int? nominalLowVoltage, int? nominalHighVoltage,
            int? performanceLowVoltage, int? performanceHighVoltage);
    }
}
