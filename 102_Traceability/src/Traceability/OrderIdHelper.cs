namespace Traceability
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Packs order numbers into the 32-bit user id of a traceability record and back, and turns
    /// session times into the record's minute stamps.
    /// A user id is either alphabetic (bit 31 set: a lower-case letter a..z as 0..25 in bits 26-30
    /// and the order number in bits 0-25) or regular (bit 31 clear: bit 30 set by this program,
    /// the order number in bits 8-29 and the sub-order index in bits 0-7).
    /// </summary>
    internal static class OrderIdHelper
    {
        private const long ALPHABETIC_FLAG = 1L << 31;
        private const int PREFIX_SHIFT = 26;
        private const long ALPHABETIC_ORDER_MASK = (1L << PREFIX_SHIFT) - 1;
        private const long VALID_FLAG = 1L << 30;
        private const int INDEX_BITS = 8;
        private const int INDEX_MASK = (1 << INDEX_BITS) - 1;
        private const long REGULAR_ORDER_MAX = (1L << 22) - 1;
        private const char SUB_ORDER_SEPARATOR = '-';

        /// <summary>
        /// Session stamps count minutes from this moment.
        /// </summary>
        private static readonly DateTime TimestampEpoch = new DateTime(2000, 1, 1);

        internal static long ToTimestampMinutes(DateTime time)
        {
            return (long)(time - TimestampEpoch).TotalMinutes;
        }

        internal static DateTime FromTimestampMinutes(int minutes)
        {
            return TimestampEpoch.AddMinutes(minutes);
        }

        internal static bool IsAlphabeticUserId(long userId)
        {
            return (userId & ALPHABETIC_FLAG) != 0;
        }

        internal static long SplitAlphabeticUserId(long userId, out string prefix)
        {
            prefix = ((char)('a' + ((userId >> PREFIX_SHIFT) & 0x1F))).ToString();
            return userId & ALPHABETIC_ORDER_MASK;
        }

        /// <summary>
        /// A regular id without the flag this program sets was not written as an order and gives
        /// orderFlag false.
        /// </summary>
        internal static void SplitUserId(long userId, out long orderId, out int orderIndex, out bool orderFlag)
        {
            orderFlag = (userId & VALID_FLAG) != 0;
            orderId = (userId >> INDEX_BITS) & REGULAR_ORDER_MAX;
            orderIndex = (int)(userId & INDEX_MASK);
        }

        /// <summary>
        /// An order starting with a letter a..z (either case) has that letter, in lower case, as
        /// its prefix.
        /// </summary>
        internal static bool TryExtractPrefix(string orderString, out string prefix)
        {
            prefix = null;
            if (string.IsNullOrEmpty(orderString))
            {
                return false;
            }

            char first = char.ToLowerInvariant(orderString[0]);
            if (first < 'a' || first > 'z')
            {
                return false;
            }

            prefix = first.ToString();
            return true;
        }

        /// <summary>
        /// The number the order's digits form, ignoring every other character; 0 when it has none.
        /// </summary>
        internal static int ParseDigitsToInt(string orderString)
        {
            string digits = new string(orderString.Where(char.IsDigit).ToArray());
            return digits.Length == 0 ? 0 : int.Parse(digits, CultureInfo.InvariantCulture);
        }

        internal static long ComposeAlphabeticUserId(long orderDigits, string prefix)
        {
            if (orderDigits < 0 || orderDigits > ALPHABETIC_ORDER_MASK)
            {
                throw new ArgumentOutOfRangeException(nameof(orderDigits));
            }

            return ALPHABETIC_FLAG | ((long)(prefix[0] - 'a') << PREFIX_SHIFT) | orderDigits;
        }

        /// <summary>
        /// "1234" gives order 1234 and index 0, "1234-5" gives index 5; an empty order gives 0 and 0.
        /// </summary>
        internal static void ParseOrderId(string orderString, out long baseOrderId, out int orderIndex)
        {
            baseOrderId = 0;
            orderIndex = 0;
            if (string.IsNullOrEmpty(orderString))
            {
                return;
            }

            string[] parts = orderString.Split(SUB_ORDER_SEPARATOR);
            baseOrderId = long.Parse(parts[0], CultureInfo.InvariantCulture);
            if (parts.Length > 1)
            {
                orderIndex = int.Parse(parts[1], CultureInfo.InvariantCulture);
            }
        }

        internal static long ComposeUserId(long baseOrderId, int orderIndex)
        {
            if (baseOrderId < 0 || baseOrderId > REGULAR_ORDER_MAX)
            {
                throw new ArgumentOutOfRangeException(nameof(baseOrderId));
            }

            if (orderIndex < 0 || orderIndex > INDEX_MASK)
            {
                throw new ArgumentOutOfRangeException(nameof(orderIndex));
            }

            return VALID_FLAG | (baseOrderId << INDEX_BITS) | (long)orderIndex;
        }
    }
}
