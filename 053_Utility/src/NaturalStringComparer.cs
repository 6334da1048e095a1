using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Utility
{
    /// <summary>
    /// Orders strings case-insensitively, with runs of digits compared by numeric value, so "file2"
    /// sorts before "file10".
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        /// <summary>
        /// The capturing group makes Split keep the digit and non-digit runs as separate elements,
        /// with empty strings at the ends where a match touches the boundary.
        /// </summary>
        private static readonly Regex _re = new Regex(@"(\d+|\D+)",
                           RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public int Compare(string x, string y)
        {
            string a, b;

            // A null string is treated as an empty string.
            a = string.IsNullOrEmpty(x) ? string.Empty :
                x.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            // Null and empty both become empty, so they compare equal to each other and before any
            // non-empty string.
            b = string.IsNullOrEmpty(y) ? string.Empty :
                y.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            // Compares at the most the length of the shorter string.
            //
            // Returns 0 if both substrings are the same, else a negative or
            // positive value, depending on the comparison.
            int result = string.Compare(a, 0, b, 0, Math.Min(a.Length, b.Length),
                                        StringComparison.OrdinalIgnoreCase);

            // A shared prefix over the shorter length settles the order by length alone, so "a1"
            // and "a10" give -1 with no numeric comparison.
            if (result == 0)
            {
                // One string starts with the other; the shorter one comes
                // first.
                if (a.Length == b.Length)
                {
                    return 0;
                }

                if (a.Length >= b.Length)
                {
                    return 1;
                }

                return -1;
            }

            // If we have the string "30.20.1.1.1", we split it into
            // ["30", ".", "20", ".", "1", ".", "1", ".", "1"] thus
            // sorting the string naturally (versus letter for letter).
            string[] aNat = _re.Split(a);
            string[] bNat = _re.Split(b);

            // Extra trailing parts of the longer array are never compared; when all shared parts
            // match, the ordinal prefix result decides.
            for (int i = 0; i < aNat.Length && i < bNat.Length; i++)
            {
                // Numeric parts are compared as integers, all others as
                // plain strings.
                int natural = SmartCompare(aNat[i], bNat[i]);

                // If they differ, we already made the result; returning.
                if (natural != 0)
                {
                    return natural;
                }
            }

            return result;
        }

        private static int SmartCompare(string x, string y)
        {
            int xNumber;
            int yNumber;

            // Digit runs too large for int fail TryParse and fall back to ordinal comparison, so
            // "3000000000" and "999" compare as text.
            if (int.TryParse(x, out xNumber) && int.TryParse(y, out yNumber))
            {
                return xNumber.CompareTo(yNumber);
            }

            // Numeric runs with leading zeros, such as "01" and "1", compare equal here.
            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }
}
