/*
 * Extends the V1 LED diagnostics script to read driver temperature, LED module temperature, dim
 * level and a status bit from one diagnostics memory bank. Each read method asks the base class to
 * read a register at its own address in that bank, and names a handler as the callback. The
 * single-value handler picks a conversion by the reply's address and appends a
 * SingleDiagnosticsValue. It passes addresses it does not handle on to the base handler. The bit
 * handler lets the base add its values first, then appends the light-reduction flag taken from the
 * status byte.
 */
using System;
using System.Collections;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset2ScriptV2 : DiagnosticsLedSubset2ScriptV1
    {
        /// <summary>
        /// Every read in this class targets this memory bank. The address constants below are
        /// offsets inside it and also serve as case labels when replies come back.
        /// </summary>
        private const UInt16 DIAGNOSTICS_MB = 0x2700;
        private const byte DRIVER_TEMPERATURE_ADDR = 0x08;
        private const byte MODULE_TEMPERATURE_ADDR = 0x09;
        private const byte MODULE_DIMLEVEL_ADDR = 0x0B;
        private const byte DIAGNOSTIC_STATUS_ADDR = 0x0C;
        /// <summary>
        /// Offset subtracted from the raw driver temperature byte, so a raw value of 80 is shown as
        /// 25 degrees Celsius.
        /// </summary>
        private const int DRIVER_TEMPERATURE_CALCULATION = 55;

        //Constructor
        public DiagnosticsLedSubset2ScriptV2(ICommunicationManager commManager)
            : base(commManager)
        {
        }



        //******************************************************************************************
        //protected methods
        //******************************************************************************************
        protected override void ReadSingleValues(NetworkNode node)
        {
            // Voltage and current use inherited read methods, while the other three go through the
            // overrides below, which all name HandleSingleValuesData as the callback.
            ReadLedVoltage(node);
            ReadLedCurrent(node);
            ReadDriverTemperature(node);
            ReadModuleTemperature(node);
            ReadModuleDimLevel(node);
        }

        protected override void ReadDriverTemperature(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, (byte)RegisterMap.rm(3), HandleSingleValuesData, node);
        }

        protected override void ReadModuleTemperature(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, (byte)RegisterMap.rm(52), HandleSingleValuesData, node);
        }

        protected override void ReadModuleDimLevel(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, (byte)RegisterMap.rm(3), HandleSingleValuesData, node);
        }

        protected override void ReadBitValues(NetworkNode node)
        {
            // The status register is read apart from the single values, and its reply goes to
            // HandleBitValuesData.
            base.ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, (byte)RegisterMap.rm(52), HandleBitValuesData, node);
        }

        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            int dtValue;

            bool featureAvailable = FeatureAvailable(message.Data);

            // When the reply reports the feature as unavailable, nothing is added, even for
            // addresses the base handler would have taken.
            if (!featureAvailable)
            {
                return;
            }

            switch (message.Addr)
            {
                case DRIVER_TEMPERATURE_ADDR:
                    dtValue = message.Data[RegisterMap.rm(0)];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.DriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = dtValue - DRIVER_TEMPERATURE_CALCULATION
                    });
                    break;
                case MODULE_TEMPERATURE_ADDR:
                    // The raw ADC reading is built from two reply bytes, one shifted up and ORed
                    // with the other, then turned into degrees by GetTemperature with
                    // LedModuleBeta and LedModuleR.
                    int adcValue = message.Data[RegisterMap.rm(0)] << RegisterMap.rm(57) | message.Data[RegisterMap.rm(3)];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.GetTemperature(adcValue, LedModuleBeta, LedModuleR)
                    });
                    break;

                case MODULE_DIMLEVEL_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleDimLevel,
                        DisplayUnit = DiagnosticsTextResource.Unit.Percent,
                        DriverValue = message.Data[RegisterMap.rm(0)]
                    });
                    break;
                // Addresses not matched here go to the base handler.
                default:
                    base.HandleSingleValuesData(message);
                    break;
            }
        }

        protected override void HandleBitValuesData(CommunicationMessage message)
        {
            // Base bit values are appended before the light-reduction flag, which fixes their
            // order in BitDiagnosticsValues.
            base.HandleBitValuesData(message);

            byte status = message.Data[RegisterMap.rm(0)];
            // Copying the status byte into a fresh array lets BitArray expose its single bits, and
            // the bit at the chosen index becomes the flag.
            byte[] result = new byte[RegisterMap.rm(3)];
            result[RegisterMap.rm(0)] = status;
            BitArray diagnosticStatus = new BitArray(result);

            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.DriverLightReductionActive,
                DriverValue = diagnosticStatus[RegisterMap.rm(0)]
            });
        }
    }
}
