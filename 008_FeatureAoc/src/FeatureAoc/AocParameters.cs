using static FeatureAoc.FeatureConstants;

namespace FeatureAoc
{
    /// <summary>
    /// The available <see cref="CommLayer.Component"/> instances.
    /// </summary>
    public static class AocParameters
    {
        /// <summary>
        /// Defines the algorithm AOC value.
        /// </summary>
        public static string AocValue { get; } = Aoc.OCL_ALGORITHM_AOC_VALUE;
    }
}
