/*
 * Extends the V2 subset-1 LED diagnostics script with readings from memory bank 0x2600: a
 * four-byte lamp-on cycle count and the maximum and minimum recorded driver temperatures.
 * ReadLampOnCycles requests the cycle count with HandleSingleValuesData as the reply handler. That
 * override decodes replies for its three addresses and adds one display value for each to
 * SingleDiagnosticsValues. Replies for any other address go to the V2 handler, so the older values
 * are still decoded there.
 */
using CommLayer;
using CommLayerInterface;
using Languages;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset1ScriptV3 : DiagnosticsLedSubset1ScriptV2
    {
        private const ushort DIAGNOSTICS_MB = 0x2600;
        private const byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        private const byte ABS_TEMP_DRIVER_MIN_ADDR = 0x0F;
        private const byte LAMP_ON_CYCLES_ADDR = 0x16;
        /// <summary>
        /// Offset subtracted from the raw one-byte temperature, so a raw 0x50 (80) gives 80 - 55 =
        /// 25 degrees Celsius.
        /// </summary>
        private const int DRIVER_TEMPERATURE_CALCULATION = 0x37;

        public DiagnosticsLedSubset1ScriptV3(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        protected override void ReadLampOnCycles(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_CYCLES_ADDR, sizeof(uint), HandleSingleValuesData, node);
        }

        /// <summary>
        /// Replies rejected by FeatureAvailable add nothing; the others are matched on the address
        /// they were read from.
        /// </summary>
        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
                return;

            switch (message.Addr)
            {
                case ABS_TEMP_DRIVER_MAX_ADDR:
                    int rawValue = message.Data[0];
                    // A raw 0xFF marks the value as not recorded, and DriverValue is then left
                    // null instead of showing the offset result.
                    bool isAvailable = rawValue != 0xFF;
                    int driverMaxTemperature = rawValue - DRIVER_TEMPERATURE_CALCULATION;
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = isAvailable ? driverMaxTemperature : (int?)null
                    });
                    break;
                case ABS_TEMP_DRIVER_MIN_ADDR:
                    rawValue = message.Data[0];
                    isAvailable = rawValue != 0xFF;
                    int driverMinTemperature = rawValue - DRIVER_TEMPERATURE_CALCULATION;
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = isAvailable ? driverMinTemperature : (int?)null
                    });
                    break;
                case LAMP_ON_CYCLES_ADDR:
                    // Data holds two big-endian words with the lower word first: bytes 00 10 00 01
                    // give low 0x0010 and high 0x0001, so the count is 0x00010010 = 65552.
                    int lowWord = (message.Data[0] << 8) | message.Data[1];
                    int highWord = (message.Data[2] << 8) | message.Data[3];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                    {
                        DisplayName = DiagnosticsTextResource.LampOnCyclesCount,
                        DriverValue = (highWord << 16) | lowWord
                    });
                    break;
                default:
                    base.HandleSingleValuesData(message);
                    break;
            }
        }
    }
}
