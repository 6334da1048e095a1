/*
 * Reads LED diagnostics histograms from a node's diagnostics memory bank and turns each one into a
 * list value for display. ReadSpecificDiagnostics queues four read steps for the node; the last,
 * ReadHistogramValues, records whether the device is outdoor and then issues six memory-bank
 * reads, each with its own completion handler. Every handler checks FeatureAvailable on the
 * returned bytes, picks bin ranges from DiagnosticsUtility using the shared
 * DiagnosticsBinSetNumber, and appends a ListDiagnosticsValue built by BuildBinHistogram to
 * ListDiagnosticsValues. A handler that returns early adds nothing and leaves the other histograms
 * untouched.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset3ScriptV1 : DiagnosticsScript
    {
        private const ushort DIAGNOSTICS_MB = 10240;
        private const byte HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR = 4;
        private const byte HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR = 28;
        private const byte HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR = 40;
        private const byte HISTOGRAM_LED_CURRENT_BINS_ADDR = 52;
        private const byte HISTOGRAM_LED_VOLTAGE_BINS_ADDR = 76;
        private const byte HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR = 92;

        /// <summary>
        /// Shared between ReadHistogramValues, which sets it, and the three temperature handlers,
        /// which pass it to DiagnosticsUtility when choosing bins. It starts false and is only
        /// assigned for a DeviceNode, so any other node keeps whatever value an earlier call left.
        /// </summary>
        private bool _isOutdoor;

        public DiagnosticsLedSubset3ScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Lists the diagnostics bank as the one bank this script uses, matching the bank passed to
        /// every ReadMemoryBank call below.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { (ushort)MemoryBank.mbDiagnostics };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The histogram read comes last in this list, after the device, histogram-property and
            // NTC reads, and all four are queued together for the same node.
            var actions = new List<Action>()
            {
                () => ReadDeviceProperties(node),
                () => ReadDeviceHistogramProperties(node),
                () => ReadNtcCharacteristics(node),
                () => ReadHistogramValues(node)
            };

            QueueActions(actions, FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Ok, node);
        }

        /// <summary>
        /// Each read below names a diagnostics-bank entry, a byte count and the handler that turns
        /// the reply into a histogram. The startup-temperature read uses the same count as the
        /// current and mains reads, while both steady-state temperature reads use a different one.
        /// </summary>
        protected void ReadHistogramValues(NetworkNode node)
        {
            // Must run before the reads are issued, because the temperature handlers read
            // _isOutdoor when their replies arrive.
            if (node is DeviceNode deviceNode)
            {
                _isOutdoor = DiagnosticsUtility.GetIsOutdoor(deviceNode.DeviceType, deviceNode.FamilyType);
            }

            // LED voltage
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.histLedVoltageLampStatus, (byte)RegisterMap.rm(56), HandleHistogramLedVoltage, node);

            // LED current
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.histLedCurrentLampStatus, (byte)RegisterMap.rm(55), HandleHistogramLedCurrent, node);

            // Driver startup temperature
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.startupDriverTempLampStatus, (byte)RegisterMap.rm(55), HandleHistogramDriverTempStartUp, node);

            // Module temperature
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.steadyStateModuleTempLampStatus, (byte)RegisterMap.rm(65), HandleHistogramModuleTempSteadyState, node);

            // Driver steady state temperature
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.steadyStateDriverTempLampStatus, (byte)RegisterMap.rm(65), HandleHistogramDriverTempSteadyState, node);

            // Mains voltage
            ReadMemoryBank((ushort)MemoryBank.mbDiagnostics, (byte)MemoryBankDiagnosticsLed.histMainsVoltageLampStatus, (byte)RegisterMap.rm(55), HandleHistogramMainVoltage, node);
        }

        protected void HandleHistogramDriverTempStartUp(CommunicationMessage message)
        {
            // Replies whose data does not pass FeatureAvailable produce no histogram.
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // Startup bins depend on both the bin set and whether the device is outdoor, so the
            // same data can map to different ranges.
            List<HistogramBinRange> bins = DiagnosticsUtility.GetDriverTemperatureStartUpBins(DiagnosticsBinSetNumber, _isOutdoor);
            var value = new ListDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.StartupDriverTemperatureHistogram,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(60), RegisterMap.rm(58), bins)
            };
            ListDiagnosticsValues.Add(value);
        }

        protected void HandleHistogramModuleTempSteadyState(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // For this one bin set number the module temperature histogram is not built at all.
            if (DiagnosticsBinSetNumber == RegisterMap.rm(52))
            {
                return;
            }

            List<HistogramBinRange> bins = DiagnosticsUtility.GetModuleTemperatureSteadyStateBins(DiagnosticsBinSetNumber, _isOutdoor);
            // Both module thermistor values must exceed rm(0); otherwise nothing is added, even
            // though the bins were already computed.
            if (LedModuleBeta > RegisterMap.rm(0) && LedModuleR > RegisterMap.rm(0))
            {
                // Unlike the driver temperature histograms, this value sets no DisplayUnit.
                var value = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.SteadyStateLedModuleTemperatureHistogram,
                    ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(60), RegisterMap.rm(52), bins)
                };
                ListDiagnosticsValues.Add(value);
            }
        }

        protected void HandleHistogramDriverTempSteadyState(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // Steady-state driver bins use the same inputs as the startup bins but a separate
            // DiagnosticsUtility lookup.
            List<HistogramBinRange> bins = DiagnosticsUtility.GetDriverTemperatureSteadyStateBins(DiagnosticsBinSetNumber, _isOutdoor);
            var value = new ListDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.SteadyStateDriverTemperatureHistogram,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(60), RegisterMap.rm(52), bins)
            };
            ListDiagnosticsValues.Add(value);
        }

        protected void HandleHistogramLedCurrent(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // Checked after feature availability; when the base class reports the current
            // histogram cannot be built, the reply is dropped.
            if (!CanCreateLedCurrentHistogram)
            {
                return;
            }

            // Bin ranges scale with MaximumNominalCurrent, so the value held when this reply
            // arrives decides the bins.
            List<HistogramBinRange> bins = DiagnosticsUtility.GetLedCurrentBins(DiagnosticsBinSetNumber, MaximumNominalCurrent);
            var value = new ListDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.LedModuleCurrentHistogram,
                DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
                ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(60), RegisterMap.rm(58), bins)
            };
            ListDiagnosticsValues.Add(value);
        }

        protected void HandleHistogramLedVoltage(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // Same gating pattern as the current histogram, using the voltage flag instead.
            if (!CanCreateLedVoltageHistogram)
            {
                return;
            }

            List<HistogramBinRange> bins = DiagnosticsUtility.GetLedVoltageBins(DiagnosticsBinSetNumber, MaximumLedVoltage);
            // Unlike the other histograms, both layout arguments given to BuildBinHistogram here
            // are rm(58).
            var value = new ListDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.LampVoltageHistogram,
                DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(58), RegisterMap.rm(58), bins)
            };
            ListDiagnosticsValues.Add(value);
        }

        protected void HandleHistogramMainVoltage(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            if (!CanCreateMainsVoltageHistogram)
            {
                return;
            }

            // Mains bins are derived from five thresholds: the starting voltage plus the nominal
            // and performance low/high limits.
            List<HistogramBinRange> bins = DiagnosticsUtility.GetMainsVoltageBins(DiagnosticsBinSetNumber, MainsStartingVoltage, MainsNominalLowVoltage, MainsNominalHighVoltage, MainsPerformanceLowVoltage, MainsPerformanceHighVoltage);
            var value = new ListDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.MainsVoltageHistogram,
                DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                ListItems = BuildBinHistogram(message.Data, RegisterMap.rm(60), RegisterMap.rm(58), bins)
            };
            // Appended after the other handlers' values, so the list order follows the order in
            // which replies are handled.
            ListDiagnosticsValues.Add(value);
        }
    }
}
