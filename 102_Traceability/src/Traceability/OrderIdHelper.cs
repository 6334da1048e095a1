namespace Traceability
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Packs order numbers into the 32-bit user id of a traceability record and back, and turns
    /// session times into the record's minute stamps. No file holds the user-id bit layout or the
    /// moment the minute stamps count from, so those members throw, naming what is missing; the
    /// order text itself is read plainly.
    /// </summary>
    internal static class OrderIdHelper
    {
        private const char SUB_ORDER_SEPARATOR = '-';

        internal static long ToTimestampMinutes(DateTime time) => throw Missing("timestamp epoch");

        internal static DateTime FromTimestampMinutes(int minutes) => throw Missing("timestamp epoch");

        internal static bool IsAlphabeticUserId(long userId) => throw Missing("user id layout");

        internal static long SplitAlphabeticUserId(long userId, out string prefix) => throw Missing("user id layout");

        internal static void SplitUserId(long userId, out long orderId, out int orderIndex, out bool orderFlag) => throw Missing("user id layout");

        private static NotSupportedException Missing(string what) => new NotSupportedException($"OrderIdHelper: {what}");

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

        internal static long ComposeAlphabeticUserId(long orderDigits, string prefix) => throw Missing("user id layout");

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

        internal static long ComposeUserId(long baseOrderId, int orderIndex) => throw Missing("user id layout");
    }
}
