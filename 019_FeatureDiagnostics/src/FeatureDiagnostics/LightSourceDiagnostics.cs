/*
 * Reads one block of light-source diagnostics from a memory bank of a network node and turns it
 * into a list of diagnostic values with display settings. RefreshNode queues RequestDiagnostics.
 * RequestDiagnostics reads 29 bytes starting at offset 4 and passes the reply to ParseDiagnostics
 * as a callback. ParseDiagnostics decodes fixed byte positions 0 to 28 into 17 entries, added in
 * order to the inherited DiagnosticsValues. UsedMemoryBanks reports the single bank that the read
 * uses.
 */
using CommLayer;
using FeatureDiagnostics;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using static FeatureDiagnostics.DiagnosticsTextResource;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Adds no state of its own beyond three constants, and relies on the base class for queuing,
    /// bank reads and the DiagnosticsValues list.
    /// </summary>
    internal class LightSourceDiagnostics : DiagnosticsValueScript
    {
        /// <summary>
        /// The memory bank that both UsedMemoryBanks and RequestDiagnostics use, so changing it
        /// here keeps the two in step.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 52736;
        /// <summary>
        /// Start address of the light source parameter in the feature diagnostics.
        /// </summary>
        private const byte LIGHT_SOURCE_START_ADDRESS = 4;
        /// <summary>
        /// Read the following bytes from the start index
        /// </summary>
        private const int NUMBER_OF_BYTES_TO_READ = 29;

        public LightSourceDiagnostics(ICommunicationManager commManager) : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            // A new list is built on each call, so callers can change the result without affecting
            // this class.
            return new List<ushort>() { DIAGNOSTICS_MB };
        }

        protected override void RefreshNode(NetworkNode node)
        {
            // The read is wrapped in a lambda, so it runs only when the queued action runs and not
            // during RefreshNode itself.
            QueueAction(() => RequestDiagnostics(node), Utility.FeatureSet.DiiADiagnosticsLightSource.Values,
                ReadWriteStatus.PERSISTENT, node);
        }

        protected void RequestDiagnostics(NetworkNode node)
        {
            // The requested length must cover every index ParseDiagnostics reads: indexes 0 to 28
            // make 29 bytes, and a shorter Data array would throw IndexOutOfRangeException at the
            // first missing index.
            ReadMemoryBank(DIAGNOSTICS_MB, LIGHT_SOURCE_START_ADDRESS, NUMBER_OF_BYTES_TO_READ, msg => ParseDiagnostics(msg), node);
        }

        /// <summary>
        /// Each call appends 17 entries, in a fixed order, to DiagnosticsValues and marks every one
        /// as VALID. Index 0 of message.Data is the byte at bank offset 4.
        /// </summary>
        protected void ParseDiagnostics(CommunicationMessage message)
        {
            #region LightSourceStartCounterResettable
            // Three bytes in big-endian order. For example, 0x01, 0x00, 0x05 gives 65536 + 5 =
            // 65541. The largest value, 16,777,215, still fits in an int, so no cast is needed.
            DiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = LightSourceStartCounterResettable,
                DriverValue = message.Data[0] << 16 |
                              message.Data[1] << 8 |
                              message.Data[2],
                NumberOfBytes = 3,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceStartCounter
            // Same three-byte big-endian layout as the resettable counter, taken from bytes 3 to
            // 5.
            DiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = LightSourceStartCounter,
                DriverValue = (message.Data[3] << 16 |
                               message.Data[4] << 8 |
                               message.Data[5]),
                NumberOfBytes = 3,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOnTimeResettable
            // Each byte is cast to uint before shifting. Otherwise it is promoted to int, and a
            // top byte of 0x80 or more shifted by 24 would give a negative number. For example,
            // 0x00, 0x00, 0x0E, 0x10 gives 3600 seconds.
            DiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = LightSourceOnTimeResettable,
                DisplayUnit = Unit.Seconds,
                DriverValue = (uint)message.Data[6] << 24 |
                              (uint)message.Data[7] << 16 |
                              (uint)message.Data[8] << 8 |
                              message.Data[9],
                NumberOfBytes = 4,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOnTime
            // Same four-byte big-endian decoding as the resettable on-time, taken from bytes 10 to
            // 13.
            DiagnosticsValues.Add(new TimeDiagnosticsValue
            {
                DisplayName = LightSourceOnTime,
                DisplayUnit = Unit.Seconds,
                DriverValue = (uint)message.Data[10] << 24 |
                              (uint)message.Data[11] << 16 |
                              (uint)message.Data[12] << 8 |
                              message.Data[13],
                NumberOfBytes = 4,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceVoltage
            // Two bytes in big-endian order. For example, 0x01 and 0x2C give a DriverValue of 300.
            // The raw value is stored unscaled, and the scaling factor of 10 and the one decimal
            // digit are passed along with it.
            DiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = LightSourceVoltage,
                DriverValue = (message.Data[14] << 8) | message.Data[15],
                DisplayUnit = Unit.Volts,
                DisplayValueScalingFactor = 10,
                DisplayNumberOfDecimalDigits = 1,
                NumberOfBytes = 2,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceCurrent
            // Same two-byte big-endian decoding as the voltage, from bytes 16 and 17. Here the
            // scaling factor is 1000 with three decimal digits, again left for the display side.
            DiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = LightSourceCurrent,
                DriverValue = (message.Data[16] << 8) | message.Data[17],
                DisplayUnit = Unit.Amperes,
                DisplayValueScalingFactor = 1000,
                DisplayNumberOfDecimalDigits = 3,
                NumberOfBytes = 2,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOverallFailureCondition
            // A flag byte that is stored only as a bit value; no DriverValue is set. The
            // failure-type entries from here to byte 27 alternate: an even index holds the flag
            // byte and the odd index after it holds its counter.
            DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>
            {
                DisplayName = LightSourceOverallFailureCondition,
                Value = message.Data[18],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOverallFailureConditionCounter
            // A counter byte that is stored in both DriverValue and Value, unlike the flag entry
            // before it, which sets only Value.
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceOverallFailureConditionCounter,
                DriverValue = message.Data[19],
                Value = message.Data[19],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceShortCircuit
            // Flag byte at index 20, with its counter at index 21.
            DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>
            {
                DisplayName = LightSourceShortCircuit,
                Value = message.Data[20],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceShortCircuitCounter
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceShortCircuitCounter,
                DriverValue = message.Data[21],
                Value = message.Data[21],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOpenCircuit
            // Flag byte at index 22, with its counter at index 23.
            DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>
            {
                DisplayName = LightSourceOpenCircuit,
                Value = message.Data[22],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceOpenCircuitCounter
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceOpenCircuitCounter,
                DriverValue = message.Data[23],
                Value = message.Data[23],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceThermalDeRating
            // Flag byte at index 24, with its counter at index 25.
            DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>
            {
                DisplayName = LightSourceThermalDeRating,
                Value = message.Data[24],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceThermalDeRatingCounter
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceThermalDeRatingCounter,
                DriverValue = message.Data[25],
                Value = message.Data[25],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceThermalShutdown
            // The last flag and counter pair is at indexes 26 and 27.
            DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>
            {
                DisplayName = LightSourceThermalShutdown,
                Value = message.Data[26],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceThermalShutdownCounter
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceThermalShutdownCounter,
                DriverValue = message.Data[27],
                Value = message.Data[27],
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion

            #region LightSourceTemperature
            // The raw byte is stored unchanged in both fields. The offset of 127 travels with the
            // value and is not applied here.
            DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>
            {
                DisplayName = LightSourceTemperature,
                DriverValue = message.Data[28],
                Value = message.Data[28],
                DisplayUnit = Unit.DegreesCelsius,
                DisplayValueOffset = 127,
                NumberOfBytes = 1,
                Availability = ValueAvailability.VALID
            });
            #endregion
        }
    }
}
