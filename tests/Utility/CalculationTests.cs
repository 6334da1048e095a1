using System;
using System.Text;
using global::Utility;
using Xunit;

namespace Tests.UtilityParts
{
    public class CalculationTests
    {
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void CrcsAndChecksumsMatchTheirStandardCheckValues()
        {
            Assert.Equal(0x4B37, Calculation.Calculate16BitCrc(Check));       // CRC-16/MODBUS
            Assert.Equal(0xE5CC, Calculation.CalculateCrc16Ccitt(Check));     // CRC-16/AUG-CCITT
            Assert.Equal(477, Calculation.Calculate16BitAdditiveCrc(Check));
            Assert.Equal(253, Calculation.CalculateCheckSum(new byte[] { 1 }, 2));
        }

        [Fact]
        public void NtcResistanceAndTemperatureRoundTrip()
        {
            Assert.Equal(10000, Calculation.TemperatureToResistanceDouble(25, 3950, 10000), 6);
            var resistance = Calculation.TemperatureToResistanceDouble(60, 3950, 10000, 1000);
            Assert.Equal(60, Calculation.ResistanceToTemperatureDouble(resistance, 3950, 10000, 1000), 6);
        }

        [Fact]
        public void NightMidpointFollowsLongitudeTimeZoneAndDaylightSaving()
        {
            var midpoint = new DateTime(2020, 3, 20);
            Assert.True(Calculation.CalculateMidpoint(0m, 15m, 1m, ref midpoint, false));
            // Solar midnight on the zone's own meridian lies within the equation of time of midnight.
            Assert.InRange((midpoint - new DateTime(2020, 3, 21)).TotalMinutes, -20, 20);

            var summer = new DateTime(2020, 3, 20);
            Calculation.CalculateMidpoint(0m, 15m, 1m, ref summer, true);
            Assert.Equal(60, (summer - midpoint).TotalMinutes, 6);

            var polarNight = new DateTime(2020, 12, 21);
            Assert.False(Calculation.CalculateMidpoint(80m, 0m, 0m, ref polarNight, false));
            Assert.Equal(new DateTime(2020, 12, 21), polarNight);
        }
    }
}
