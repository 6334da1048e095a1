namespace FeatureAPL
{
    /// <summary>
    /// Names of the APL scripts; the script ID is the member's name.
    /// </summary>
    internal static class FeatureAPLStrings
    {
        /// <summary>
        /// The script that reads and writes the APL value.
        /// </summary>
        internal const string Configure = nameof(Configure);
    }
}
