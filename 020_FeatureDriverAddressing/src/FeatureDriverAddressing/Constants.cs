namespace FeatureDriverAddressing
{
    /// <summary>
    /// Values the view model hands to its parameters.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Passed where a parameter takes its mask; ushort.MaxValue is the mask every parameter has
        /// by default, so no value of these parameters is treated as a special marker.
        /// </summary>
        internal const ulong PrivilegesAlwaysEnabled = ushort.MaxValue;
    }
}
