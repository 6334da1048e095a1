/*
 * Reads LED subset-2 diagnostics from memory bank 0x2700 of a network node and turns the replies
 * into display values. ReadSpecificDiagnostics hands three actions to QueueActions in order: the
 * NTC characteristics read, the single-value reads, then the status-bit read. Each memory read
 * names its reply handler. HandleSingleValuesData decodes voltage, current, temperatures and dim
 * level by the reply's address into SingleDiagnosticsValues, and HandleBitValuesData expands one
 * status byte into eight flags in BitDiagnosticsValues. Most read and handler methods are virtual,
 * so subclasses can override addresses, lengths or decoding.
 */
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Languages;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset2ScriptV1 : DiagnosticsScript
    {
        /// <summary>
        /// The only bank UsedMemoryBanks reports; every read shown in this class addresses into it.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 0x2700;
        private const byte LED_VOLTAGE_ADDR = 0x04;
        private const byte LED_CURRENT_ADDR = 0x06;
        private const byte DRIVER_TEMPERATURE_ADDR = 0x08;
        private const byte MODULE_TEMPERATURE_ADDR = 0x0A;
        /// <summary>
        /// Dim level is one byte at 0x0C, so the two-byte status read starts right after it at
        /// 0x0D.
        /// </summary>
        private const byte MODULE_DIMLEVEL_ADDR = 0x0C;
        private const byte DIAGNOSTIC_STATUS_ADDR = 0x0D;

        public DiagnosticsLedSubset2ScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { DIAGNOSTICS_MB };
        }

        /// <summary>
        /// The temperature conversions use DriverBeta, DriverR, LedModuleBeta and LedModuleR, and
        /// the NTC characteristics read is queued ahead of the single-value reads that use them.
        /// </summary>
        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            List<System.Action> actions = new List<System.Action>
            {
                () => ReadNtcCharacteristics(node),
                () => ReadSingleValues(node),
                () => ReadBitValues(node)
            };

            QueueActions(actions, FeatureSet.DiagnosticsLed.Values, CommLayerInterface.ReadWriteStatus.Successful, node);
        }

        /// <summary>
        /// Issues five reads back to back, each with HandleSingleValuesData as callback. The
        /// handler tells the replies apart by address, so it does not rely on them arriving in the
        /// order sent.
        /// </summary>
        protected virtual void ReadSingleValues(NetworkNode node)
        {
            ReadLedVoltage(node);
            ReadLedCurrent(node);
            ReadDriverTemperature(node);
            ReadModuleTemperature(node);
            ReadModuleDimLevel(node);
        }

        protected void ReadLedVoltage(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, LED_VOLTAGE_ADDR, sizeof(ushort), HandleSingleValuesData, node);
        }

        protected void ReadLedCurrent(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, LED_CURRENT_ADDR, sizeof(ushort), HandleSingleValuesData, node);
        }

        protected virtual void ReadDriverTemperature(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, sizeof(ushort), HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleTemperature(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, sizeof(ushort), HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleDimLevel(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, sizeof(byte), HandleSingleValuesData, node);
        }

        /// <summary>
        /// The status read goes to HandleBitValuesData rather than the single-value handler,
        /// because its payload is a set of flags and not a number.
        /// </summary>
        protected virtual void ReadBitValues(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, sizeof(ushort), HandleBitValuesData, node);
        }

        /// <summary>
        /// Replies failing FeatureAvailable add nothing. Two-byte values are big-endian, so bytes
        /// 0x01 0x2C give (1 &lt;&lt; 8) | 44 = 300. Addresses not listed here are ignored without
        /// adding an entry.
        /// </summary>
        protected virtual void HandleSingleValuesData(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
                return;

            switch (message.Addr)
            {
                case LED_VOLTAGE_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleVoltage,
                        DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                        DriverValue = (message.Data[0] << 8) | message.Data[1]
                    });
                    break;
                case LED_CURRENT_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleCurrent,
                        DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
                        DriverValue = (message.Data[0] << 8) | message.Data[1]
                    });
                    break;
                case DRIVER_TEMPERATURE_ADDR:
                    // The raw two-byte reading is converted to degrees by
                    // DiagnosticsUtility.GetTemperature with DriverBeta and DriverR; the module
                    // case below uses LedModuleBeta and LedModuleR instead.
                    int driverTemperatureValue = (message.Data[0] << 8) | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.DriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.GetTemperature(driverTemperatureValue, DriverBeta, DriverR)
                    });
                    break;
                case MODULE_TEMPERATURE_ADDR:
                    int moduleTemperatureValue = (message.Data[0] << 8) | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.GetTemperature(moduleTemperatureValue, LedModuleBeta, LedModuleR)
                    });
                    break;
                case MODULE_DIMLEVEL_ADDR:
                    // The single byte is shown as a percentage without any scaling.
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleDimLevel,
                        DisplayUnit = DiagnosticsTextResource.Unit.Percent,
                        DriverValue = message.Data[0]
                    });
                    break;
                default:
                    break;
            }
        }

        protected virtual void HandleBitValuesData(CommunicationMessage message)
        {
            // Only Data[1] is decoded into flags. BitArray numbers bits from the least
            // significant, so Data[1] = 0x05 sets bits 0 and 2, reporting ShortCircuit and
            // ModuleNtcMissing as true and the other six as false.
            int status = message.Data[1];
            BitArray statusBitArray = new BitArray(new[] { (byte)status });

            // Entries are added in bit order 0 to 7, so the display order follows the layout of
            // the status byte.
            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ShortCircuit,
                DriverValue = statusBitArray[0]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.OpenCircuit,
                DriverValue = statusBitArray[1]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleNtcMissing,
                DriverValue = statusBitArray[2]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleLightReductionActive,
                DriverValue = statusBitArray[3]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.ModuleTemperatureTooHigh,
                DriverValue = statusBitArray[4]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.MainsTooHigh,
                DriverValue = statusBitArray[5]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.MainsTooLow,
                DriverValue = statusBitArray[6]
            });

            BitDiagnosticsValues.Add(new BitDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.StartFadeUpActive,
                DriverValue = statusBitArray[7]
            });
        }
    }
}
