using System;

namespace FeatureAoc
{
    /// <summary>
    /// Constants of the AOC feature.
    /// </summary>
    internal static class FeatureConstants
    {
        internal static class Aoc
        {
            /// <summary>
            /// Key of the AOC value parameter.
            /// </summary>
            internal const string OCL_ALGORITHM_AOC_VALUE = "AocValue";

            /// <summary>
            /// Current range in mA that the scripts accept (the per-channel range of the AOC dual channel feature).
            /// </summary>
            internal const int MinValue = 150;

            internal const int MaxValue = 2000;
        }
    }

    /// <summary>
    /// Versions of the AOC feature data.
    /// </summary>
    internal static class FeatureAocConstants
    {
        internal enum FeatureAlgorithmVersion
        {
            V_1_0 = 1
        }
    }

    /// <summary>
    /// Limits and flags the AOC view model starts from until the device properties narrow them.
    /// </summary>
    internal static class RegisterValidator
    {
        /// <summary>
        /// Largest unsigned 10-bit value, the marker a parameter keeps when it is not set.
        /// </summary>
        internal const ulong U10Max = 0x3FF;

        /// <summary>
        /// The HasEnabled value of a model whose enabled flag the user may set.
        /// </summary>
        internal const bool Enable = true;

        internal const int AocAocValueMin = FeatureConstants.Aoc.MinValue;

        internal const int AocMaxVal = FeatureConstants.Aoc.MaxValue;

        /// <summary>
        /// The default AOC value is named by the code and defined nowhere, so reading it ends the job.
        /// </summary>
        internal static int AocDefaultAocValue => throw new NotSupportedException("RegisterValidator.AocDefaultAocValue");
    }

    /// <summary>
    /// Register values of the AOC memory bank.
    /// </summary>
    internal static class AocSetting
    {
        /// <summary>
        /// A 16-bit register reading all ones (the DALI "mask") holds no valid value.
        /// </summary>
        internal const int RegisterInValidValue = 0xFFFF;
    }
}
