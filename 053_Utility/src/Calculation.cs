using System;
using System.Linq;

namespace Utility
{
    public static class Calculation
    {
        public static double TemperatureToResistanceDouble(double temp, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // Celsius to kelvin with 273 rather than 273.15; the inverse below uses the same
            // offset, so round trips stay consistent.
            var t = temp + 273.0;

            // Beta-model thermistor: R = R25 * e^(B*(1/T - 1/298)), with T in kelvin and 298 K (25
            // °C) as the reference point of resistanceValue.
            var ret = resistanceValue * Math.Pow(Math.E, (betaValue * ((1 / t) - (1 / 298.0))));

            return ret + seriesResistor;
        }

        public static double ResistanceToTemperatureDouble(double r, int betaValue, int resistanceValue, int seriesResistor = 0)
        {
            // The series resistor is subtracted before the log; if r is not greater than
            // seriesResistor the log is NaN or negative infinity.
            var resistNoSeries = r - seriesResistor;

            var log = Math.Log(resistNoSeries / resistanceValue, Math.E);

            // Inverse of the beta model: 1/T = ln(R/R25)/B + 1/298, then back to Celsius. Example:
            // R equal to R25 gives 298 K, i.e. 25.
            return (1 / ((log / betaValue) + (1 / 298.0))) - 273.0;
        }

        /// <summary>
        /// Rounds up, so 1234.1 ohms becomes 1235.
        /// </summary>
        public static int TemperatureToResistance(double temp, int betaValue, int resistanceValue, int seriesResistor = 0)
            => (int)Math.Ceiling(TemperatureToResistanceDouble(temp, betaValue, resistanceValue, seriesResistor));

        /// <summary>
        /// Rounds up toward positive infinity, so -3.7 becomes -3, not -4.
        /// </summary>
        public static int ResistanceToTemperature(double r, int betaValue, int resistanceValue, int seriesResistor = 0)
            => (int)Math.Ceiling(ResistanceToTemperatureDouble(r, betaValue, resistanceValue, seriesResistor));

        /// <summary>
        /// Two's-complement checksum: adding it to the byte sum of all data gives 0 modulo 256.
        /// Example: bytes 1 and 2 give 253.
        /// </summary>
        public static byte CalculateCheckSum(byte[] array, params byte[] extendedData)
        {
            var allBytes = array.Concat(extendedData).ToList();

            byte checkSum = 0;

            // Byte subtraction wraps silently, which is what keeps the result modulo 256.
            allBytes.ForEach(x => checkSum -= x);

            return checkSum;
        }

        public static ushort CalculateFluoCrc(byte[] data)
        {
            // Initialize CRC
            ushort crc = 0;

            // Loop through each byte of the array
            for (int i = 0; i < data.Length; i += 1)
            {
                byte myByte = data[i];

                byte dataByte = myByte;
                for (int j = 0; j < 8; j += 1)
                {
                    // Keep the old top bit before shifting; it decides whether the polynomial is
                    // applied.
                    ushort CRCMSB = crc;
                    crc <<= 1;
                    // Data bits are shifted in MSB first at the low end of the register, with no
                    // zero-padding pass afterwards.
                    bool inputMSB = (dataByte & (1 << 7)) != 0;
                    if (inputMSB)
                    {
                        crc |= 1;
                    }
                    if ((CRCMSB & (1 << 15)) != 0)
                    {
                        crc ^= 0x1021;
                    }

                    dataByte <<= 1;
                }
            }

            return crc;
        }

        public static byte Calculate8BitPolynomialCrc(byte[] data)
        {
            // Initialize CRC
            byte crc = 0;

            // Loop through each byte of the array
            for (int i = 0; i < data.Length; i += 1)
            {
                byte myByte = data[i];

                byte dataByte = myByte;
                for (int j = 0; j < 8; j += 1)
                {
                    // Reflected form: data is consumed LSB first and the register shifts right.
                    bool inputLSB = ((crc ^ dataByte) & 0x1) != 0;
                    if (inputLSB)
                    {
                        crc >>= 1;
                        crc ^= 0x17;
                    }
                    else
                    {
                        crc >>= 1;
                    }

                    dataByte >>= 1;
                }
            }

            return crc;
        }

        /// <summary>
        /// Same CRC with every bit inverted.
        /// </summary>
        public static byte Calculate8BitPolynomialCrcWithInversedOutput(byte[] data) => (byte)~Calculate8BitPolynomialCrc(data);

        public static ushort Calculate16BitAdditiveCrc(byte[] data)
        {
            ushort crc16 = 0;

            // Loop through each byte of the array
            for (int i = 0; i < data.Length; i += 1)
            {
                byte myByte = data[i];

                // ushort addition wraps, so this is the byte sum modulo 65536.
                crc16 += myByte;
            }

            return crc16;
        }

        public static ushort Calculate16BitCrc(byte[] data)
        {
            // Initialize CRC
            ushort crc = 0xFFFF;

            // Loop through each byte of the array
            for (int i = 0; i < data.Length; i += 1)
            {
                byte myByte = data[i];

                byte dataByte = myByte;
                for (int j = 0; j < 8; j += 1)
                {
                    // Reflected shift-right form with 0xA001 and start value 0xFFFF; no final XOR
                    // is applied.
                    bool inputLSB = ((crc ^ dataByte) & 0x1) != 0;
                    if (inputLSB)
                    {
                        crc >>= 1;
                        crc ^= 0xA001;
                    }
                    else
                    {
                        crc >>= 1;
                    }

                    dataByte >>= 1;
                }
            }

            return crc;
        }

        public static ushort CalculateCrc16Ccitt(byte[] data)
        {
            // crc algorithm is found here: https://en.wikipedia.org/wiki/Cyclic_redundancy_check#cite_note-15
            const ushort polynomial = 0x1021;
            ushort crcPoly = 0;
            ushort msb;
            ushort myByteExtended;
            int dataIndex;
            int j;

            // initialize CRC table
            ushort[] crcTable = new ushort[256];

            // The table is rebuilt on every call; entry i is the CRC of byte i shifted through an
            // empty register.
            for (int i = 0; i < 256; i += 1)
            {
                crcPoly = 0;
                msb = (ushort)(i << 8);
                for (j = 0; j < 8; j += 1)
                {
                    bool inputMSB = ((crcPoly ^ msb) & 0x8000) != 0;
                    if (inputMSB)
                    {
                        crcPoly = (ushort)((crcPoly << 1) ^ (polynomial));
                    }
                    else
                    {
                        crcPoly = (ushort)(crcPoly << 1);
                    }

                    msb = (ushort)(msb << 1);
                }

                crcTable[i] = crcPoly;
            }

            // calculate the CRC for data array
            ushort crc16CCITT = 0x1D0F;

            // Loop through each byte of the array
            for (dataIndex = 0; dataIndex < data.Length; dataIndex += 1)
            {
                byte myByte = data[dataIndex];

                // Figure out what the index value should be
                myByteExtended = myByte;

                // Table-driven step: high byte of the register XOR data byte picks the entry; the
                // cast drops bits shifted above 16.
                crc16CCITT = (ushort)((crc16CCITT << 8) ^ (crcTable[(crc16CCITT >> 8) ^ (myByteExtended & 0xFF)]));
            }

            return crc16CCITT;
        }

        /// <summary>
        /// Calculates the midpoint of the night that follows the date of <paramref name="midpoint"/>:
        /// halfway between sunset on that date and the next sunrise, in local clock time of the
        /// given time zone (one hour later with daylight saving). Latitude and longitude are in
        /// degrees, north and east positive. Returns false, leaving <paramref name="midpoint"/>
        /// unchanged, when the sun does not set or does not rise there on that date.
        /// </summary>
        public static bool CalculateMidpoint(decimal latitude, decimal longitude, decimal timeZone, ref DateTime midpoint, bool daylightSaving)
        {
            var date = midpoint.Date;
            // Fractional year in radians (NOAA solar calculation), taken at local noon.
            var gamma = 2 * Math.PI / 365 * (date.DayOfYear - 1);
            var equationOfTime = 229.18 * (0.000075 + 0.001868 * Math.Cos(gamma) - 0.032077 * Math.Sin(gamma)
                - 0.014615 * Math.Cos(2 * gamma) - 0.040849 * Math.Sin(2 * gamma));
            var declination = 0.006918 - 0.399912 * Math.Cos(gamma) + 0.070257 * Math.Sin(gamma)
                - 0.006758 * Math.Cos(2 * gamma) + 0.000907 * Math.Sin(2 * gamma)
                - 0.002697 * Math.Cos(3 * gamma) + 0.00148 * Math.Sin(3 * gamma);

            // Hour angle of sunset for the zenith of 90.833 degrees (refraction and solar disc).
            var latitudeRadians = (double)latitude * Math.PI / 180;
            var cosHourAngle = Math.Cos(90.833 * Math.PI / 180) / (Math.Cos(latitudeRadians) * Math.Cos(declination))
                - Math.Tan(latitudeRadians) * Math.Tan(declination);
            if (cosHourAngle < -1 || cosHourAngle > 1)
            {
                return false;
            }

            // Sunset and the next sunrise lie symmetrically around solar midnight, twelve hours
            // after solar noon.
            var solarNoonMinutes = 720 - 4 * (double)longitude - equationOfTime + 60 * (double)timeZone + (daylightSaving ? 60 : 0);
            midpoint = date.AddMinutes(solarNoonMinutes + 720);
            return true;
        }

        public static bool IsEven(int number) => (number % 2) == 0;

        /// <summary>
        /// Only the low three bits of position are used, so 9 tests bit 1.
        /// </summary>
        public static bool IsBitSet(int position, byte b) => (b & (1 << (position & 7))) > 0;
    }
}
