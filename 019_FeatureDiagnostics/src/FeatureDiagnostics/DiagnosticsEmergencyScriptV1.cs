/*
 * Reads an emergency device's diagnostics block and turns it into display values.
 * ReadSpecificDiagnostics queues a read of READ_LENGTH bytes from the DIAGNOSTICS_MB memory bank,
 * starting at START_BYTE_ADDR, and passes HandleEmergencyDiagnostics as the handler for the reply.
 * That handler decodes four big-endian 32-bit second counts and one 16-bit cycle count. It
 * converts them with the private helpers and appends five entries to SingleDiagnosticsValues.
 * Throughout, an all-ones raw value becomes a null DriverValue rather than a number.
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
    /// Diagnostics script for emergency devices
    /// </summary>
    public class DiagnosticsEmergencyScriptV1 : DiagnosticsScript
    {

        #region Private Constants
        private const ushort DIAGNOSTICS_MB = 0xBE04;
        private const byte START_BYTE_ADDR = 4;
        private const byte READ_LENGTH = 18;
        private const int HOURS_PER_DAY = 24;
        private const int MINUTES_PER_HOUR = 60;
        #endregion

        public DiagnosticsEmergencyScriptV1 (ICommunicationManager commManager) : base(commManager)
        {

        }

        #region public methods
        /// <summary>
        /// The only memory bank this script reads is the diagnostics bank.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { DIAGNOSTICS_MB };
        }
        #endregion

        #region private methods
        /// <summary>
        /// Reads the specific diagnostics.
        /// </summary>
        /// <param name="node">The node.</param>
        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            QueueAction(() => ReadMemoryBank(DIAGNOSTICS_MB, START_BYTE_ADDR, READ_LENGTH, HandleEmergencyDiagnostics, node), 
                FeatureSet.DiagnosticsEmergency.Values, ReadWriteStatus.Waiting, node);
        }

        /// <summary>
        /// Handles the emergency diagnostics.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void HandleEmergencyDiagnostics(CommunicationMessage message)
        {
            // Bytes are combined most significant first, so 00 00 0E 10 gives 3600 seconds. Data
            // is indexed up to position 17, so the reply must hold at least READ_LENGTH bytes.
            uint emergencyTime = (uint)(message.Data[0] << 24 | message.Data[1] << 16 | message.Data[2] << 8 | message.Data[3]);
            uint totalOperationTime = (uint)(message.Data[4] << 24 | message.Data[5] << 16 | message.Data[6] << 8 | message.Data[7]);
            uint lastDurationTestTime = (uint)(message.Data[8] << 24 | message.Data[9] << 16 | message.Data[10] << 8 | message.Data[11]);
            uint timeSinceLastDurationTest =  (uint)(message.Data[12] << 24 | message.Data[13] << 16 | message.Data[14] << 8 | message.Data[15]);
            ushort totalDischargeCyles = (ushort)(message.Data[16] << 8 | message.Data[17]);

            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue { DisplayName = DiagnosticsTextResource.LampEmergencyTime, DisplayUnit = DiagnosticsTextResource.Unit.Hours, DriverValue = ConvertSecondsToHours(emergencyTime) });
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue { DisplayName = DiagnosticsTextResource.LampTotalOperationTime, DisplayUnit = DiagnosticsTextResource.Unit.Hours, DriverValue = ConvertSecondsToHours(totalOperationTime) });
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue { DisplayName = DiagnosticsTextResource.LastDurationTestTime, DisplayUnit = DiagnosticsTextResource.Unit.Minutes, DriverValue = ConvertToMinutes(lastDurationTestTime) });
            // The unit is chosen first because the value conversion compares against it to decide
            // which TimeSpan component to return.
            string unit = DisplayUnitTimeSinceLastDurationTest(timeSinceLastDurationTest);
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue { DisplayName = DiagnosticsTextResource.TimeSinceLastDurationTest, DisplayUnit = unit, DriverValue = ConvertToTimeSinceLastDurationTest(timeSinceLastDurationTest, unit) });
            // The discharge count has no unit. The cast to long? lets the conditional yield null
            // when the raw count is 0xFFFF.
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue { DisplayName = DiagnosticsTextResource.TotalNumberOfDischargeCycles, DriverValue = 0xFFFF == totalDischargeCyles ? (long?)null : totalDischargeCyles });
        }

        /// <summary>
        /// Converts the seconds to hours.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        private static uint? ConvertSecondsToHours(uint seconds)
        {
            if (seconds == 0xFFFFFFFF)
                return null;

            TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
            // Only whole hours are kept. For example, 90000 seconds is 1 day and 1 hour, which
            // gives 1 + 1 * 24 = 25. Leftover minutes and seconds are dropped.
            return Convert.ToUInt32(timeSpan.Hours + (timeSpan.Days * HOURS_PER_DAY));
        }

        /// <summary>
        /// Converts the seconds to minutes.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        private static uint? ConvertToMinutes(uint seconds)
        {
            if (seconds == 0xFFFFFFFF)
                return null;

            TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
            // This counts whole minutes across days, hours and minutes. For example, 3725 seconds
            // is 1 hour 2 minutes 5 seconds, which gives 2 + 60 = 62. The remaining seconds are
            // dropped.
            return Convert.ToUInt32((timeSpan.Minutes) + (timeSpan.Hours * MINUTES_PER_HOUR) + (timeSpan.Days * HOURS_PER_DAY * MINUTES_PER_HOUR)); 
        }

        /// <summary>
        /// Displays Units for the time since last test.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        private static string DisplayUnitTimeSinceLastDurationTest(uint seconds)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);

            // The largest non-zero component picks the unit. 90000 seconds gives days, 3700 gives
            // hours, and anything under one hour, including zero, gives minutes. There is no
            // all-ones check here, so 0xFFFFFFFF picks days, and
            // ConvertToTimeSinceLastDurationTest then returns null for it.
            if (timeSpan.Days > 0)
                return DiagnosticsTextResource.Unit.Days;
            else if (timeSpan.Hours > 0)
                return DiagnosticsTextResource.Unit.Hours;
            else
                return DiagnosticsTextResource.Unit.Minutes;
        }

        /// <summary>
        /// Converts the seconds to time since last duration test.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <param name="unit">The unit.</param>
        private static uint? ConvertToTimeSinceLastDurationTest(uint seconds, string unit)
        {
            if (seconds == 0xFFFFFFFF)
                return null;

            TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);

            // Only the one component that matches the unit is returned, not a total. With hours,
            // 3700 seconds gives 1. With days, 90000 seconds gives 1 and the extra hour is
            // dropped. A unit that equals neither the days nor the hours text falls through to
            // minutes.
            if (unit.Equals(DiagnosticsTextResource.Unit.Days))
                return Convert.ToUInt32(timeSpan.Days);
            else if (unit.Equals(DiagnosticsTextResource.Unit.Hours))
                return Convert.ToUInt32(timeSpan.Hours);
            else
                return Convert.ToUInt32(timeSpan.Minutes);
        }
        #endregion
    }
}
