/*
 * Reads the legacy diagnostics of an LED driver from memory bank 53005 and turns the raw bytes
 * into display values. ReadSpecificDiagnostics queues six reader actions. Each reader asks for
 * byte ranges at fixed offsets and passes a handler that decodes the response. The handlers check
 * FeatureAvailable, decode big-endian integers, convert raw temperatures with the driver or module
 * NTC parameters, split a status byte into eight flags, and build histograms whose bin ranges
 * depend on DiagnosticsBinSetNumber. Results are appended to the inherited value collections, and
 * the address constants serve both as request offsets and as dispatch keys in the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Diagnostics for LED drivers with Legacy diagnostics.
    /// </summary>
    public class DiagnosticsLedScriptV1 : DiagnosticsScript
    {
        /// <summary>
        /// The only bank this script reads, and the single entry UsedMemoryBanks reports.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 53005;

        /// <summary>
        /// Byte offsets inside the diagnostics bank. The two-byte start counter sits at 4 and 5,
        /// and each following field starts where the previous one ends.
        /// </summary>
        private const byte SYSTEM_STARTS_ADDR = 0x04;
        /// <summary>
        /// Evaluates to 6, so the four-byte system on time occupies bytes 6 to 9.
        /// </summary>
        private const byte SYSTEM_ON_TIME_ADDR = 24 - 18;
        /// <summary>
        /// Evaluates to 10, so the four-byte lamp on time occupies bytes 10 to 13.
        /// </summary>
        private const byte LAMP_ON_TIME_ADDR = 30 - 20;
        /// <summary>
        /// Evaluates to 14; with the next three constants (16, 18, 20) this gives four two-byte
        /// recorded temperatures covering bytes 14 to 21.
        /// </summary>
        private const byte ABS_TEMP_DRIVER_MAX_ADDR = 42 - 28;
        private const byte ABS_TEMP_DRIVER_MIN_ADDR = 46 - 30;
        private const byte ABS_TEMP_MODULE_MAX_ADDR = 52 - 34;
        private const byte ABS_TEMP_MODULE_MIN_ADDR = 56 - 36;
        /// <summary>
        /// Evaluates to 22, so the two-byte overvoltage count fills bytes 22 and 23, just before
        /// the live LED voltage at 24.
        /// </summary>
        private const byte OVERVOLTAGE_COUNT_ADDR = 60 - 38;
        /// <summary>
        /// Live values: voltage, current and the two temperatures take two bytes each (24 to 31),
        /// and the dim level is the single byte at 32.
        /// </summary>
        private const byte LED_VOLTAGE_ADDR = 24;
        private const byte LED_CURRENT_ADDR = 26;
        private const byte DRIVER_TEMPERATURE_ADDR = 28;
        private const byte MODULE_TEMPERATURE_ADDR = 30;
        private const byte MODULE_DIMLEVEL_ADDR = 32;
        /// <summary>
        /// Read as two bytes (33 and 34), but HandleBitValuesData only decodes the byte at 34.
        /// </summary>
        private const byte DIAGNOSTIC_STATUS_ADDR = 33;
        /// <summary>
        /// The startup histogram is read as 24 bytes, 35 to 58, which ends right before the next
        /// histogram at 59.
        /// </summary>
        private const byte HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR = 35;
        private const byte HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR = 59;
        /// <summary>
        /// Each histogram offset is the previous start plus that histogram's read length in
        /// ReadHistogramValues: 59 + 12 = 71, 71 + 12 = 83, 83 + 24 = 107, 107 + 16 = 123, and the
        /// mains histogram ends at byte 146. Changing one length without the following offsets
        /// would misalign every later histogram.
        /// </summary>
        private const byte HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR = HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR +12;
        private const byte HISTOGRAM_LED_CURRENT_BINS_ADDR = HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR + 12;
        private const byte HISTOGRAM_LED_VOLTAGE_BINS_ADDR = HISTOGRAM_LED_CURRENT_BINS_ADDR + 24;
        private const byte HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR = HISTOGRAM_LED_VOLTAGE_BINS_ADDR + 16;

        /// <summary>
        /// Fallback NTC parameters, used only by HandleHistogramModuleTempSteadyState when
        /// LedModuleBeta or LedModuleR is zero and the bin set number is above 3.
        /// </summary>
        private const int BETA_VALUE = 3700;
        private const int RESISTANCE_VALUE = 15000;

        /// <summary>
        /// Keeps no state of its own; the communication manager goes to the base class, which
        /// performs the reads.
        /// </summary>
        public DiagnosticsLedScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Specified the memory banks that are used
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>
            {
                DIAGNOSTICS_MB
            };
        }

        //--------------------------------------------------
        //Read Diagnostics

        /// <summary>
        /// Helper that adds the methods for getting the diagnostics values
        /// </summary>
        /// <param name="node">Specified the node to read</param>
        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // ReadNtcCharacteristics comes ahead of the readers whose handlers use DriverBeta,
            // DriverR, LedModuleBeta and LedModuleR to convert temperatures and histogram ranges.
            List<Action> req = new List<Action>
            {
                ()=>{ReadDeviceProperties(node);},
                ()=>{ReadNtcCharacteristics(node);},
                ()=>{ReadSingleValues(node);},
                ()=>{ReadTimeValues(node);},
                ()=>{ReadBitValues(node);},
                ()=>{ReadHistogramValues(node);},
            };

            // Hands the list to the base class together with the feature values, the read
            // direction and the target node.
            QueueActions(req, FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Helper that read single diagnostics values
        /// </summary>
        /// <param name="node">specified the node to read</param>
        protected void ReadSingleValues(NetworkNode node)
        {
            // Every request here shares HandleSingleValuesData, which tells the responses apart
            // only by message.Addr. Any address added here needs a matching case there or in
            // HandleAbsTemperatureSingleValuesData, or its response is dropped.
            ReadMemoryBank(DIAGNOSTICS_MB, LED_VOLTAGE_ADDR, 2, HandleSingleValuesData, node);
            // The dim level is a single byte, so only one byte is requested.
            ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, 1, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, LED_CURRENT_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_STARTS_ADDR, 2, HandleSingleValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, 2, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Helper that get the time/on off values from the node
        /// </summary>
        /// <param name="node">Specified the node to read</param>
        protected void ReadTimeValues(NetworkNode node)
        {
            // Both four-byte counters go to the same handler, which uses the start address to
            // decide which label the value gets.
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_ON_TIME_ADDR, 4, HandleTimeValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_TIME_ADDR, 4, HandleTimeValuesData, node);
        }

        /// <summary>
        /// Helper that get the bit values from the node
        /// </summary>
        /// <param name="node">Specified the node to read</param>
        protected void ReadBitValues(NetworkNode node)
        {
            // Reads the two status bytes starting at 33; the flags come from the second one.
            ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, 2, HandleBitValuesData, node);
        }

        /// <summary>
        /// Helper that get the histogram values from the node
        /// </summary>
        /// <param name="node">Specified the node to read</param>
        protected void ReadHistogramValues(NetworkNode node)
        {
            // Each histogram has its own handler, so the request order does not affect decoding.
            // Each length must still match the spacing of the offset constants.
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_VOLTAGE_BINS_ADDR, 16, HandleHistogramLedVoltage, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_CURRENT_BINS_ADDR, 24, HandleHistogramLedCurrent, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR, 24, HandleHistogramDriverTempStartUp, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR, 12, HandleHistogramModuleTempSteadyState, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR, 12, HandleHistogramDriverTempSteadyState, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR, 24, HandleHistogramMainVoltage, node);
        }

        //--------------------------------------------------
        //Handle Diagnostics

        /// <summary>
        /// Helper that converts the bytes from the device to types one can read
        /// </summary>
        /// <param name="message"></param>
        protected void HandleTimeValuesData(CommunicationMessage message)
        {
            // When FeatureAvailable rejects the data, no time value is added.
            if (FeatureAvailable(message.Data))
            {
                if (message.Addr == SYSTEM_ON_TIME_ADDR)
                {
                    // Big-endian, most significant byte first: {0x00, 0x00, 0x0E, 0x10} gives
                    // 3600.
                    var systemOnTime = (uint)((message.Data[0] << 24) | (message.Data[1] << 16) | (message.Data[2] << 8) | message.Data[3]);
                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.SystemOnTime
                        ,DisplayUnit = DiagnosticsTextResource.Unit.Time
                        ,DriverValue = systemOnTime
                    });
                }

                // Separate checks rather than a switch; a message at any other address adds
                // nothing.
                if (message.Addr == LAMP_ON_TIME_ADDR)
                {
                    var lampOnTime = (uint)((message.Data[0] << 24) | (message.Data[1] << 16) | (message.Data[2] << 8) | message.Data[3]);
                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.ModuleOnTime
                        ,DisplayUnit = DiagnosticsTextResource.Unit.Time
                        ,DriverValue = lampOnTime
                    });
                }
            }
        }

        /// <summary>
        /// Helper that converts the bytes from the device to types one can read
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleSingleValuesData(CommunicationMessage message)
        {
            // Responses rejected by FeatureAvailable add nothing, and no handler here clears the
            // collections, so each accepted response appends one entry.
            if (FeatureAvailable(message.Data))
            {
                byte addr = message.Addr;
                // Dispatches on the start address the request was made with. The counters,
                // voltage, current and dim level are stored as raw numbers, while the two
                // temperatures are converted.
                switch (addr)
                {
                    // Two bytes, big-endian: {0x01, 0x2C} gives 256 + 44 = 300.
                    case SYSTEM_STARTS_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.SystemStarts
                            ,DriverValue = (long)(message.Data[0] << 8 | message.Data[1])
                        });
                        break;
                    case OVERVOLTAGE_COUNT_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.MainsOvervoltageCount
                            ,DriverValue = (long)(message.Data[0] << 8 | message.Data[1])
                        });
                        break;
                    // The raw 16-bit value is stored as is; no scaling happens here even though
                    // the unit is volts.
                    case LED_VOLTAGE_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleVoltage
                            ,DisplayUnit = DiagnosticsTextResource.Unit.Volts
                            ,DriverValue = (long)(message.Data[0] << 8 | message.Data[1])
                        });
                        break;
                    case LED_CURRENT_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleCurrent
                            ,DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps
                            ,DriverValue = (long)(message.Data[0] << 8 | message.Data[1])
                        });
                        break;
                    // The raw reading is converted with the driver's beta and resistance values
                    // rather than the module's.
                    case DRIVER_TEMPERATURE_ADDR:
                        int driverTemperature = message.Data[0] << 8 | message.Data[1];
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.DriverTemperature
                            ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                            ,DriverValue = DiagnosticsUtility.GetTemperature(driverTemperature, DriverBeta, DriverR)
                        });
                        break;
                    // Uses the LED module NTC parameters. Unlike the module histogram, there is no
                    // fallback to BETA_VALUE or RESISTANCE_VALUE here.
                    case MODULE_TEMPERATURE_ADDR:
                        int modulTemperature = message.Data[0] << 8 | message.Data[1];
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleTemperature
                            ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                            ,DriverValue = DiagnosticsUtility.GetTemperature(modulTemperature, LedModuleBeta, LedModuleR)
                        });
                        break;
                    // The value is a single byte, so it is limited to 0 to 255.
                    case MODULE_DIMLEVEL_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleDimLevel
                            ,DisplayUnit = DiagnosticsTextResource.Unit.Percent
                            ,DriverValue = (long)message.Data[0]
                        });
                        break;
                    // Addresses with no case above are forwarded to the recorded-temperature
                    // handler. An address unknown there too adds nothing.
                    default:
                        HandleAbsTemperatureSingleValuesData(message);
                        break;
                }
            }
        }
		
        /// <summary>
        /// helper that handles the data recieved and adds the diagnostics values
        /// </summary>
        /// <param name="message">The target message</param>
        protected void HandleAbsTemperatureSingleValuesData(CommunicationMessage message)
        {
            // Checked again because this method is also reachable directly as a protected member,
            // not only through the switch default.
            if (FeatureAvailable(message.Data))
            {
                byte memoryLocation = message.Addr;
                // The two driver extremes are converted with DriverBeta and DriverR, and the two
                // module extremes with LedModuleBeta and LedModuleR, matching the live
                // temperatures.
                if (memoryLocation == ABS_TEMP_DRIVER_MAX_ADDR)
                {

                    int maxDriverTemp = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature
                        ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        ,DriverValue = DiagnosticsUtility.GetTemperature(maxDriverTemp, DriverBeta, DriverR)
                    });
                }

                if (memoryLocation == ABS_TEMP_DRIVER_MIN_ADDR)
                {
                    int minDriverTemp = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature
                        ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        ,DriverValue = DiagnosticsUtility.GetTemperature(minDriverTemp, DriverBeta, DriverR)
                    });
                }

                if (memoryLocation == ABS_TEMP_MODULE_MAX_ADDR)
                {
                    int maxModuleTemp = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedLedModuleTemperature
                        ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        ,DriverValue = DiagnosticsUtility.GetTemperature(maxModuleTemp, LedModuleBeta, LedModuleR)
                    });
                }

                if (memoryLocation == ABS_TEMP_MODULE_MIN_ADDR)
                {
                    int minModuleTemp = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedLedModuleTemperature
                        ,DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        ,DriverValue = DiagnosticsUtility.GetTemperature(minModuleTemp, LedModuleBeta, LedModuleR)
                    });
                }
            }
        }

        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleBitValuesData(CommunicationMessage message)
        {
            // Requires at least two bytes because Data[1] is read below. Short or missing data
            // adds no flags at all instead of a partial set.
            if (message.Data == null || message.Data.Length < 2 || !FeatureAvailable(message.Data))
            {
                return;
            }
            // Data[1] is the byte at address 34; Data[0], the byte at 33, is ignored.
            byte diagnosticStatus = message.Data[1];
            // A BitArray built from one byte puts the least significant bit at index 0. For
            // example, 0x05 sets indexes 0 and 2, so ShortCircuit and ModuleNtcMissing come out
            // true and the other six false.
            BitArray bitStatus = new BitArray(new byte[1] { diagnosticStatus });
            // All eight flags are always added together, in bit order from 0 to 7, one entry per
            // bit.
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ShortCircuit
                ,DriverValue = bitStatus[0]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.OpenCircuit
                ,DriverValue = bitStatus[1]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleNtcMissing
                ,DriverValue = bitStatus[2]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleLightReductionActive
                ,DriverValue = bitStatus[3]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleTemperatureTooHigh
                ,DriverValue = bitStatus[4]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.MainsTooHigh
                ,DriverValue = bitStatus[5]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.MainsTooLow
                ,DriverValue = bitStatus[6]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.StartFadeUpActive
                ,DriverValue = bitStatus[7]
            });
        }

        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramDriverTempStartUp(CommunicationMessage message)
        {
            // Bin sets 3 and below use the predefined startup ranges directly. Higher bin sets
            // pass those ranges through GetTemperatureHistogramRange with the driver NTC
            // parameters.
            if (FeatureAvailable(message.Data))
            {
                //start histogram
                List<HistogramBinRange> bins = DiagnosticsBinSetNumber <= 3
                    ? DiagnosticsUtility.GetStartupTemperatureHistogramRange(DiagnosticsBinSetNumber)
                    : DiagnosticsUtility.GetTemperatureHistogramRange(
                        DiagnosticsUtility.GetStartupTemperatureHistogramRange(DiagnosticsBinSetNumber),
                        DriverBeta, DriverR);
                // The arguments 6 and 4 multiply to the 24 bytes requested for this histogram.
                ListDiagnosticsValue diagnosticsValue1 = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.StartupDriverTemperatureHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                    ListItems = BuildBinHistogram(message.Data, 6, 4, bins)
                };

                ListDiagnosticsValues.Add(diagnosticsValue1);
                //end histogram
            }
        }
        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramModuleTempSteadyState(CommunicationMessage message)
        {
            if (FeatureAvailable(message.Data))
            {
                // With bin set 2 no module steady-state histogram is added, even though its 12
                // bytes were read.
                if (DiagnosticsBinSetNumber == 2)
                {
                    return;
                }

                List<HistogramBinRange> bins2;
                // Same split as the driver histograms: bin sets 3 and below take the predefined
                // ranges unchanged.
                if (DiagnosticsBinSetNumber <= 3)
                {
                    bins2 = DiagnosticsUtility.GetModuleTemperatureHistogramRange(DiagnosticsBinSetNumber);
                }
                else
                {
                    List<HistogramBinRange> defaultDiagnosticsBinSetNumber = DiagnosticsUtility.GetModuleTemperatureHistogramRange(DiagnosticsBinSetNumber);
                    // A zero beta or resistance from the device is replaced by the class fallback
                    // constants before the ranges are converted.
                    int? moduleBeta = LedModuleBeta != 0 ? LedModuleBeta : BETA_VALUE;
                    int? moduleResistance = LedModuleR != 0 ? LedModuleR : RESISTANCE_VALUE;
                    bins2 = DiagnosticsUtility.GetTemperatureHistogramRange(defaultDiagnosticsBinSetNumber, moduleBeta, moduleResistance);
                }

                // 6 × 2 matches the 12 bytes read for this histogram.
                ListDiagnosticsValue diagnosticsValue1 = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.SteadyStateLedModuleTemperatureHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                    ListItems = BuildBinHistogram(message.Data, 6, 2, bins2)
                };

                ListDiagnosticsValues.Add(diagnosticsValue1);
            }

        }
        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramDriverTempSteadyState(CommunicationMessage message)
        {
            if (FeatureAvailable(message.Data))
            {
                //start histogram
                List<HistogramBinRange> bins = DiagnosticsBinSetNumber <= 3
                    ? DiagnosticsUtility.GetDriverTemperatureHistogramRange(DiagnosticsBinSetNumber)
                    : DiagnosticsUtility.GetTemperatureHistogramRange(
                        DiagnosticsUtility.GetDriverTemperatureHistogramRange(DiagnosticsBinSetNumber),
                        DriverBeta, DriverR);
                // Holds the histogram entry appended below; 6 × 2 matches the 12 bytes read.
                ListDiagnosticsValue diagnosticsBinSetNumber = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.SteadyStateDriverTemperatureHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                    ListItems = BuildBinHistogram(message.Data, 6, 2, bins)
                };
              
                ListDiagnosticsValues.Add(diagnosticsBinSetNumber);
                //end histogram
            }
        }

        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramLedCurrent(CommunicationMessage message)
        {
            // Skipped entirely unless CanCreateLedCurrentHistogram is set. The ranges come from
            // the bin set and MaximumNominalCurrent, and 6 × 4 matches the 24 bytes read.
            if (FeatureAvailable(message.Data) && CanCreateLedCurrentHistogram)
            {
                List<HistogramBinRange> bins2 = DiagnosticsUtility.GetCurrentHistogramRange(DiagnosticsBinSetNumber, MaximumNominalCurrent);
                ListDiagnosticsValue diagnosticsValue = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.LedModuleCurrentHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
                    ListItems = BuildBinHistogram(message.Data, 6, 4, bins2)
                };

                ListDiagnosticsValues.Add(diagnosticsValue);
            }
        }

        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramLedVoltage(CommunicationMessage message)
        {
            // Skipped unless CanCreateLedVoltageHistogram is set, so a missing maximum voltage
            // yields no histogram instead of wrong ranges.
            if (FeatureAvailable(message.Data) && CanCreateLedVoltageHistogram)
            {
                // The ranges come from the bin set and MaximumLedVoltage; the 4 × 4 passed to
                // BuildBinHistogram matches the 16 bytes read.
                List<HistogramBinRange> bins =
                    DiagnosticsUtility.GetLedVoltageHistogramRange(DiagnosticsBinSetNumber, MaximumLedVoltage);
                ListDiagnosticsValue diagnosticsValue1 = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.LampVoltageHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                    ListItems = BuildBinHistogram(message.Data, 4, 4, bins)
                };

                ListDiagnosticsValues.Add(diagnosticsValue1);
            }
        }

        /// <summary>
        /// Helper that handles the given data recieved from device and adds the value to the Diagnostics
        /// </summary>
        /// <param name="message">Communication message, byte array, to be read</param>
        protected void HandleHistogramMainVoltage(CommunicationMessage message)
        {
            if (FeatureAvailable(message.Data))
            {
                // The mains ranges depend only on the bin set number, so apart from
                // FeatureAvailable there is no extra gate. 6 × 4 matches the 24 bytes read.
                List<HistogramBinRange> bins = DiagnosticsUtility.GetMainsHistogramRange(DiagnosticsBinSetNumber);
                ListDiagnosticsValue diagnosticsValue1 = new ListDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.MainsVoltageHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                    ListItems = BuildBinHistogram(message.Data, 6, 4, bins)
                };

                ListDiagnosticsValues.Add(diagnosticsValue1);
            }
        }
    }
}
