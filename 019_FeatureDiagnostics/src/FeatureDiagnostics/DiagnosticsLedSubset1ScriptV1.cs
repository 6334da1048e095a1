/*
 * Reads the diagnostics memory bank 0x2600 of a network node and turns the raw bytes into display
 * entries. ReadSpecificDiagnostics queues three groups of reads. Each Read method asks
 * ReadMemoryBank for a fixed offset and length and passes the handler that receives the reply
 * message. The handlers switch on the reply's address, decode big-endian integers or NTC
 * temperatures, and append entries to the inherited SingleDiagnosticsValues and
 * TimeDiagnosticsValues lists. Several read and handler methods are virtual, so a subclass can
 * change offsets, lengths or decoding and reuse the rest.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// This script supports LedSubset1 V1 diagnostics
    /// </summary>
    public class DiagnosticsLedSubset1ScriptV1 : DiagnosticsScript
    {
        #region Constants

        private const ushort DIAGNOSTICS_MB = 0x2600;
        /// <summary>
        /// Byte offsets inside the bank, each field following the last without gaps: 2-byte system
        /// starts at 0x04, 4-byte times at 0x06 and 0x0A, then 2-byte fields from 0x0E to 0x16. The
        /// handlers tell replies apart only by these offsets, so the values must stay distinct.
        /// </summary>
        private const byte SYSTEM_STARTS_ADDR = 0x04;
        private const byte SYSTEM_ON_TIME_ADDR = 0x06;
        private const byte LAMP_ON_TIME_ADDR = 0x0A;
        private const byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        private const byte ABS_TEMP_DRIVER_MIN_ADDR = 0x10;
        private const byte ABS_TEMP_MODULE_MAX_ADDR = 0x12;
        private const byte ABS_TEMP_MODULE_MIN_ADDR = 0x14;
        private const byte OVERVOLTAGE_COUNT_ADDR = 0x16;

        #endregion

        public DiagnosticsLedSubset1ScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Reports the one bank every read in this class targets.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { DIAGNOSTICS_MB };
        }

        #region Protected methods

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The NTC characteristics read is listed ahead of the single-value reads, whose
            // temperature conversions use DriverBeta, DriverR, LedModuleBeta and LedModuleR.
            var actions = new List<Action>
            {
                () => ReadNtcCharacteristics(node),
                () => ReadSingleValues(node),
                () => ReadTimeValues(node)
            };
            QueueActions(actions, FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.OutputWrite, node);
        }

        protected void ReadTimeValues(NetworkNode node)
        {
            // Both time reads share one handler, which tells them apart by the reply address.
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_ON_TIME_ADDR, 4, HandleTimeValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_TIME_ADDR, 4, HandleTimeValuesData, node);
        }

        /// <summary>
        /// Virtual so a subclass can add reads; the calls inside go through the virtual per-field
        /// methods, so overrides of those change what this issues.
        /// </summary>
        protected virtual void ReadSingleValues(NetworkNode node)
        {
            ReadSystemStarts(node);
            ReadDriverMaxTemperature(node);
            ReadDriverMinTemperature(node);
            ReadModuleMaxTemperature(node);
            ReadModuleMinTemperature(node);
            ReadOvervoltageCount(node);
        }

        protected void ReadSystemStarts(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_STARTS_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadDriverMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadDriverMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadOvervoltageCount(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, 2, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Unlike HandleSingleValuesData, this does not check FeatureAvailable, and a reply from
        /// any other address adds nothing.
        /// </summary>
        protected void HandleTimeValuesData(CommunicationMessage message)
        {
            var addr = message.Addr;
            switch (addr)
            {
                case SYSTEM_ON_TIME_ADDR:
                {
                    // Four bytes, most significant first: 0x00 0x00 0x01 0x2C gives 300. The uint
                    // cast keeps values with the top bit set positive.
                    var systemOnTime = (uint)(message.Data[0] << 24 | message.Data[1] << 16 | message.Data[2] << 8 | message.Data[3]);
                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.SystemOnTime,
                        DriverValue = systemOnTime
                    });
                    break;
                }
                case LAMP_ON_TIME_ADDR:
                {
                    var lampOnTime = (uint)(message.Data[0] << 24 | message.Data[1] << 16 | message.Data[2] << 8 | message.Data[3]);
                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.ModuleOnTime,
                        DriverValue = lampOnTime
                    });
                    break;
                }
                default:
                    break;
            }
        }

        protected virtual void HandleSingleValuesData(CommunicationMessage message)
        {
            // Replies whose data FeatureAvailable rejects add no entry.
            if (!FeatureAvailable(message.Data))
            {
                return;
            }
            var addr = message.Addr;

            switch (addr)
            {
                case SYSTEM_STARTS_ADDR:
                {

                    // Two bytes, most significant first: 0x01 0x2C gives 300 starts.
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.SystemStarts,
                        DriverValue = message.Data[0] << 8 | message.Data[1]
                    });
                    break;
                }
                case ABS_TEMP_DRIVER_MAX_ADDR:
                {
                    // The raw 16-bit reading is converted with the driver NTC parameters; the
                    // module cases use the LED module parameters instead.
                    var rawT = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.GetTemperature(rawT, DriverBeta, DriverR)
                    });
                    break;
                }
                case ABS_TEMP_DRIVER_MIN_ADDR:
                {
                    var rawT = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.GetTemperature(rawT, DriverBeta, DriverR)
                    });
                    break;
                }
                case ABS_TEMP_MODULE_MAX_ADDR:
                {
                    // Module temperatures are decoded in separate helpers, which the V2 handler
                    // also calls for its own module offsets.
                    HandleSingleValuesDataModuleMaxTemperature(message);
                    break;
                }
                case ABS_TEMP_MODULE_MIN_ADDR:
                {
                    HandleSingleValuesDataModuleMinTemperature(message);
                    break;
                }
                case OVERVOLTAGE_COUNT_ADDR:
                {
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MainsOvervoltageCount,
                        DriverValue = message.Data[0] << 8 | message.Data[1]
                    });
                    break;
                }
                // Unknown offsets are ignored without an entry.
                default:
                    break;
            }

        }

        /// <summary>
        /// Same 16-bit raw reading as the driver cases, but converted with LedModuleBeta and
        /// LedModuleR and stored as long?.
        /// </summary>
        protected void HandleSingleValuesDataModuleMaxTemperature(CommunicationMessage message)
        {
            var rawT = message.Data[0] << 8 | message.Data[1];
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MaximumRecordedLedModuleTemperature,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                DriverValue = (long?)DiagnosticsUtility.GetTemperature(rawT, LedModuleBeta, LedModuleR)
            });
        }

        protected void HandleSingleValuesDataModuleMinTemperature(CommunicationMessage message)
        {
            var rawT = message.Data[0] << 8 | message.Data[1];
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MinimumRecordedLedModuleTemperature,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                DriverValue = (long?)DiagnosticsUtility.GetTemperature(rawT, LedModuleBeta, LedModuleR)
            });
        }

        #endregion
    }
}
