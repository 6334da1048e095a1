/*
 * Adapts the V1 script to a bank layout where driver temperatures are single bytes, the later
 * fields sit at other offsets, and a lamp-on cycle count is added. Only the reads whose offset or
 * length changed are overridden. System starts and the two time values still use V1's offsets
 * 0x04, 0x06 and 0x0A. Because V1's ReadSingleValues calls the virtual read methods, running it
 * here issues the V2 reads. Every single-value reply, system starts included, reaches the
 * overriding handler, which passes offsets it does not know to V1's handler.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// This script supports LedSubset1 V2 diagnostics
    /// </summary>
    public class DiagnosticsLedSubset1ScriptV2 : DiagnosticsLedSubset1ScriptV1
    {
        #region Constants

        /// <summary>
        /// These private constants apply to this class only, and V1's handler keeps its own values.
        /// An offset such as 0x10 therefore means module maximum here but driver minimum in V1.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 0x2600;
        private const byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        private const byte ABS_TEMP_DRIVER_MIN_ADDR = 0x0F;
        private const byte ABS_TEMP_MODULE_MAX_ADDR = 0x10;
        private const byte ABS_TEMP_MODULE_MIN_ADDR = 0x12;
        private const byte OVERVOLTAGE_COUNT_ADDR = 0x14;
        private const byte LAMP_ON_CYCLES_ADDR = 0x16;
        private const int DRIVER_TEMPERATURE_CALCULATION = 55;

        #endregion

        public DiagnosticsLedSubset1ScriptV2(CommLayer.ICommunicationManager commManager) : base(commManager)
        {
        }

        #region Protected methods

        protected override void ReadSingleValues(NetworkNode node)
        {
            // The base issues system starts, temperature and overvoltage reads through the
            // overrides below; the cycle count read is added last.
            base.ReadSingleValues(node);
            ReadLampOnCycles(node);
        }

        protected override void ReadDriverMaxTemperature(NetworkNode node)
        {
            // In this layout the driver temperatures are one byte each, at consecutive offsets
            // 0x0E and 0x0F.
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, 1, HandleSingleValuesData, node);
        }

        protected override void ReadDriverMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, 1, HandleSingleValuesData, node);
        }

        protected override void ReadModuleMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, 2, HandleSingleValuesData, node);
        }

        protected override void ReadModuleMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, 2, HandleSingleValuesData, node);
        }

        protected override void ReadOvervoltageCount(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadLampOnCycles(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_CYCLES_ADDR, 2, HandleSingleValuesData, node);
        }

        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            // A reply that falls through to the base handler is checked again there with the same
            // data.
            if (!FeatureAvailable(message.Data))
            {
                return;
            }
            var addr = message.Addr;
            switch (addr)
            {
                case ABS_TEMP_DRIVER_MAX_ADDR:
                {
                    // One byte minus 55, already in degrees: a raw 80 gives 25, a raw 0 gives -55.
                    // Unlike V1, no NTC conversion is applied.
                    var rawT = message.Data[0] - DRIVER_TEMPERATURE_CALCULATION;
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = rawT
                    });
                    break;
                }
                case ABS_TEMP_DRIVER_MIN_ADDR :
                {
                    var rawT = message.Data[0] - DRIVER_TEMPERATURE_CALCULATION;
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = rawT
                    });
                    break;
                }
                // The module offsets change, but decoding reuses V1's helpers with the LED module
                // NTC parameters.
                case ABS_TEMP_MODULE_MAX_ADDR :
                {
                    HandleSingleValuesDataModuleMaxTemperature(message);
                    break;
                }
                case ABS_TEMP_MODULE_MIN_ADDR:
                {
                    HandleSingleValuesDataModuleMinTemperature(message);
                    break;
                }
                case OVERVOLTAGE_COUNT_ADDR :
                {
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MainsOvervoltageCount,
                        DriverValue = message.Data[0] << 8 | message.Data[1]
                    });
                    break;
                }
                case LAMP_ON_CYCLES_ADDR:
                {
                    // Two bytes, most significant first: 0x00 0x0A gives 10 cycles.
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LampOnCyclesCount,
                        DriverValue = message.Data[0] << 8 | message.Data[1]
                    });
                    break;
                }
                // V2 cases are matched first, and every V1 single-value offset except system
                // starts (0x04) shares its number with a case here. So only 0x04 and unknown
                // offsets reach V1's switch.
                default:
                    base.HandleSingleValuesData(message);
                    break;
            }
        }

        #endregion
    }
}
