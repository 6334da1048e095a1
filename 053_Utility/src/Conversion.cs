using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Utility;
using Utility.Extensions;

namespace Utility
{
    public static class Conversion
    {
        public static bool TryParseHexStringToByteArray(string value, out byte[] result)
        {
            // The result is an empty array on failure, never null.
            result = new byte[0];
            try
            {
                // Only FormatException and ArgumentException are turned into false; other
                // exceptions still reach the caller.
                result = ParseHexStringToByteArray(value);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        public static byte[] ParseHexStringToByteArray(string value)
        {
            // Only the empty string is rejected here; a string of spaces alone becomes empty after
            // the removal and yields an empty array.
            if (value == string.Empty)
            {
                throw new ArgumentException(Strings.WRG_VALUE_NOT_SET);
            }

            //Remove any white spaces 
            var valueNoWhites = value.Replace(AppLiterals.WHITE_SPACE, string.Empty);
            //Set up array
            while (valueNoWhites.Length % AppLiterals.HEX_CHAR_COUNT_PER_BYTE != 0)
            {
                throw new ArgumentException(Strings.WRG_VALUE_BYTE_COUNT);
            }

            var uncheckedBytes = new byte[valueNoWhites.Length / AppLiterals.HEX_CHAR_COUNT_PER_BYTE];

            for (var i = 0; i < valueNoWhites.Length; i += AppLiterals.HEX_CHAR_COUNT_PER_BYTE)
            {
                try
                {
                    // Each pair of characters becomes one byte in base 16, in string order; "0A
                    // FF" gives { 0x0A, 0xFF }.
                    uncheckedBytes[i / AppLiterals.HEX_CHAR_COUNT_PER_BYTE] = Convert.ToByte(valueNoWhites.Substring(i,
                        AppLiterals.HEX_CHAR_COUNT_PER_BYTE), AppLiterals.INT_ASSISTENCE_16);
                }
                catch (FormatException)
                {
                    // The parse error is rethrown with the library's own message, so callers see
                    // one message for any bad pair of characters.
                    throw new FormatException(Strings.WRG_VALUE_INCOR_FORMAT);
                }
            }

            return uncheckedBytes;
        }

        public static string ParseByteArrayToHexString(byte[] bytes)
        {
            StringBuilder hexString = new StringBuilder();

            // An empty array gives an empty string.
            for (int i = 0; i < bytes.Length; i++)
            {
                var currentByte = bytes[i];
                hexString.Append(currentByte.ToString(AppFormats.BYTES_AS_HEX));
            }

            return hexString.ToString();
        }

        /// <summary>
        /// Converts an unsigned long into BCD notation with two digits per byte - "42" => { 0100 0010 }
        /// </summary>
        /// <param name="numberToConvert">The number to get converted</param>
        /// <param name="paddingCharacter">Character used for left padding</param>
        public static byte[] ConvertUnsignedLongToBcd(ulong numberToConvert, char paddingCharacter = AppLiterals.CHAR_CHAR_0)
        {
            if (paddingCharacter < AppLiterals.CHAR_CHAR_0 || paddingCharacter > AppLiterals.DEC_PADDING_MAX)
            {
                throw new ArgumentOutOfRangeException(nameof(paddingCharacter), Strings.ERR_INCOMPATIBLE_INTEGR_LIMIT);
            }

            var numberValue = numberToConvert.ToString(CultureInfo.InvariantCulture);
            if (!Calculation.IsEven(numberValue.Length))
            {
                // An odd digit count gets one padding character on the left so the digits pair up
                // into whole bytes; 123 becomes "0123" and 0 becomes "00", giving { 0x00 }.
                numberValue = numberValue.PadLeft(numberValue.Length + AppLiterals.INT_ASSISTENCE_1, paddingCharacter);
            }

            var bbcdBytes = new byte[numberValue.Length / AppLiterals.HEX_CHAR_COUNT_PER_BYTE];

            for (var i = 0; i < numberValue.Length / AppLiterals.HEX_CHAR_COUNT_PER_BYTE; i++)
            {
                var lowerBytePart = numberValue[i * AppLiterals.HEX_CHAR_COUNT_PER_BYTE];

                // The first digit of each pair goes into the high nibble, whatever the variable
                // name suggests.
                byte currentByte = (byte)(byte.Parse(lowerBytePart.ToString(CultureInfo.InvariantCulture)) << AppLiterals.BIT_SHIFT_BINARY_NIBBLE);

                var higherBytePart = numberValue[i * AppLiterals.HEX_CHAR_COUNT_PER_BYTE + AppLiterals.INT_ASSISTENCE_1];
                currentByte |= byte.Parse(higherBytePart.ToString(CultureInfo.InvariantCulture));

                bbcdBytes[i] = currentByte;
            }

            return bbcdBytes;
        }

        /// <summary>
        /// Converts an unsigned integer into BCD notation of an 8 bit array with a left padding - "42" with a length of 2 => 0000 0000 0100 0010
        /// </summary>
        /// <param name="numberToConvert">The number to get converted</param>
        /// <param name="arrayLength">specifies the length of the resulting array in bytes</param>
        /// <param name="paddingCharacter">Character used for left padding</param>
        public static byte[] ConvertUnsignedLongToBcdWithLeftPadding(ulong numberToConvert, int arrayLength, char paddingCharacter = AppLiterals.CHAR_CHAR_0)
        {
            var desiredBytes = arrayLength * AppLiterals.HEX_CHAR_COUNT_PER_BYTE;
            var numberOfbytesForNumber = numberToConvert.ToString(CultureInfo.InvariantCulture).Length;

            // This compares the digit count with the nibble capacity, so an odd digit count still
            // fits; for example, 123 fits two bytes as { 0x01, 0x23 }.
            if (desiredBytes < numberOfbytesForNumber)
            {
                throw new ArgumentException(Strings.ERR_ARRAY_LENGTH);
            }

            byte[] bbcdNumberBytes = ConvertUnsignedLongToBcd(numberToConvert, paddingCharacter);
            byte[] bbcdPaddedNumberBytes;

            bbcdPaddedNumberBytes = new byte[arrayLength];
            // This is the number of leading filler bytes; for 42 with arrayLength 3, the BCD is {
            // 0x42 }, so two filler bytes come first, giving { 0x00, 0x00, 0x42 } with the default
            // padding.
            var paddingBytesNumber = bbcdPaddedNumberBytes.Length - bbcdNumberBytes.Length;
            byte paddingCharByte;

            for (var i = 0; i < bbcdPaddedNumberBytes.Length; i++)
            {
                if (i < paddingBytesNumber)
                {
                    paddingCharByte = byte.Parse(paddingCharacter.ToString(CultureInfo.InvariantCulture));
                    // The padding digit fills both nibbles, so each filler byte repeats the same
                    // digit twice.
                    bbcdPaddedNumberBytes[i] = (byte)(paddingCharByte << AppLiterals.BIT_SHIFT_BINARY_NIBBLE | paddingCharByte);
                }
                else
                {
                    bbcdPaddedNumberBytes[i] = bbcdNumberBytes[i - paddingBytesNumber];
                }
            }

            return bbcdPaddedNumberBytes;
        }

        public static byte[] ToBigEndianByteArray(this ushort value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_2];

            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);
            // The cast keeps only the low 8 bits; 0x1234 gives { 0x12, 0x34 }.
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)value;

            return numberArray;
        }

        public static byte[] ToByteArray(this int[] value)
        {
            var bytes = new byte[value.Length * AppLiterals.INT_ASSISTENCE_4];

            // BlockCopy copies each int in the host's byte order, not in a fixed endianness.
            Buffer.BlockCopy(value, AppLiterals.INT_ASSISTENCE_0, bytes, AppLiterals.INT_ASSISTENCE_0, bytes.Length);

            return bytes;
        }

        public static byte[] ToBigEndianByteArray(this short value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_2];

            // For negative values the shift keeps the sign bits, but the cast keeps only 8 bits,
            // so -2 gives { 0xFF, 0xFE }.
            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)value;

            return numberArray;
        }

        public static byte[] ToLittleEndianByteArray(this ushort value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_2];

            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)value;
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);

            return numberArray;
        }

        public static byte[] ToLittleEndianByteArray(this short value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_2];

            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)value;
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);

            return numberArray;
        }

        public static byte[] ToBigEndianByteArray(this uint value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_4];

            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_LONGWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_DOUBLEWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_2] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_3] = (byte)value;

            return numberArray;
        }

        public static byte[] ToLittleEndianByteArray(this uint value)
        {
            var numberArray = new byte[AppLiterals.INT_ASSISTENCE_4];

            // The same shifts as the big-endian form are stored in reverse positions; 0x01020304
            // gives { 0x04, 0x03, 0x02, 0x01 }.
            numberArray[AppLiterals.INT_ASSISTENCE_3] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_LONGWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_2] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_DOUBLEWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_1] = (byte)(value >> AppLiterals.BIT_SHIFT_FOR_BYTEWORD);
            numberArray[AppLiterals.INT_ASSISTENCE_0] = (byte)value;

            return numberArray;
        }

        public static byte ToByte(this bool value)
        {
            return value ? AppLiterals.BOOL_TRUE : AppLiterals.BOOL_FALSE;
        }

        /// <summary>
        /// Parses a byte array containing a big endian (network byte order) value to an unsigned word (32 bit)
        /// </summary>
        /// <param name="bigEndianBytes">The bytes to be parsed</param>
        /// <returns>an unsigned integer containing the given value</returns>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when the array is empty or its length exceeds the length of a word (32 bit)</exception>
        public static uint ToUInt(this byte[] bigEndianBytes)
        {
            if (bigEndianBytes.Length > AppLiterals.INT_ASSISTENCE_4 || bigEndianBytes.Length == AppLiterals.INT_ASSISTENCE_0)
            {
                throw new ArgumentOutOfRangeException(nameof(bigEndianBytes), Strings.ERR_BUFFER_LEN);
            }

            uint numberAsUint = AppLiterals.INT_ASSISTENCE_0;

            // The first byte starts at the highest shift the array length needs, so shorter arrays
            // read as a right-aligned value; for example { 0x01, 0x02 } gives 0x0102 = 258.
            var remainingBitInts = (int)AppLiterals.BIT_SHIFT_FOR_BYTEWORD * (bigEndianBytes.Length - AppLiterals.INT_ASSISTENCE_1);
            for (var pointer = AppLiterals.INT_ASSISTENCE_0; pointer < bigEndianBytes.Length; pointer++)
            {
                byte currentByte = bigEndianBytes[pointer];

                // The shifted bytes never overlap, so the addition works like a bitwise OR.
                numberAsUint += (uint)currentByte << remainingBitInts;
                remainingBitInts -= (int)AppLiterals.BIT_SHIFT_FOR_BYTEWORD;
            }

            return numberAsUint;
        }

        /// <summary>
        /// Parses a byte array containing a big endian (network byte order) value to an unsigned short (16 bit)
        /// </summary>
        /// <param name="bigEndianBytes">The bytes to be parsed</param>
        /// <returns>an unsigned short containing the given value</returns>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when the array is empty or its length exceeds the length of a short (16 bit)</exception>
        public static ushort ToUShort(this byte[] bigEndianBytes)
        {
            if (bigEndianBytes.Length > AppLiterals.INT_ASSISTENCE_2 || bigEndianBytes.Length == AppLiterals.INT_ASSISTENCE_0)
            {
                throw new ArgumentOutOfRangeException(nameof(bigEndianBytes), Strings.ERR_BUFFER_LEN);
            }

            // The length check above limits the value to 16 bits, so this cast loses nothing.
            return (ushort)bigEndianBytes.ToUInt();
        }

        /// <summary>
        /// Parses a byte array containing a big endian (network byte order) value to a short (16 bit)
        /// </summary>
        /// <param name="bigEndianBytes">The bytes to be parsed</param>
        /// <returns>a short containing the given value</returns>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when the array is empty or its length exceeds the length of a short (16 bit)</exception>
        public static short ToShort(this byte[] bigEndianBytes)
        {
            if (bigEndianBytes.Length > AppLiterals.INT_ASSISTENCE_2 || bigEndianBytes.Length == AppLiterals.INT_ASSISTENCE_0)
            {
                throw new ArgumentOutOfRangeException(nameof(bigEndianBytes), Strings.ERR_BUFFER_LEN);
            }

            // The cast reinterprets the 16 bits as signed, so { 0xFF, 0xFE } gives -2 rather than
            // 65534.
            return (short)bigEndianBytes.ToUInt();
        }
    }
}
