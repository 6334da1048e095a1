using System;

namespace FeatureActiLume
{
    /// <summary>
    /// Checks the scripts make before they queue a write.
    /// </summary>
    internal static class FeatureActiLumeUtility
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException, naming the value, when it lies outside minimum to
        /// maximum (both included).
        /// </summary>
        internal static void ValidateValueIsWithinRange(string name, int value, int minimum, int maximum)
        {
            if (value < minimum || value > maximum)
            {
                throw new ArgumentOutOfRangeException(name, value, string.Format("{0} must lie between {1} and {2}.", name, minimum, maximum));
            }
        }
    }
}
