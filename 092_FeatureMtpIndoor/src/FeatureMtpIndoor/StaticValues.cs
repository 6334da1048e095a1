using System;

namespace FeatureMtpIndoor
{
    /// <summary>
    /// Fixed values of the file tables: every item table holds its values in one row.
    /// </summary>
    internal static class StaticValues
    {
        internal const int TableIndex = 0;

        /// <summary>
        /// Switch-off point saved while the LED light engines are on. No file of the project holds
        /// its value, so reaching it ends with an exception naming it.
        /// </summary>
        internal static int AlwaysOffValue => throw new NotSupportedException("StaticValues.AlwaysOffValue");
    }
}
