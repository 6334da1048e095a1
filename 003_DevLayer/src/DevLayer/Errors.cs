namespace DevLayer
{
    /// <summary>
    /// Texts and formats of the device's feature and database errors.
    /// </summary>
    internal static class Errors
    {
        /// <summary>
        /// {0}: the feature id.
        /// </summary>
        internal const string FeatureNotFoundExceptionMessage = "Feature {0} is not supported by the device.";

        /// <summary>
        /// Key of a feature's access level: {0} the feature id, {1} its version.
        /// </summary>
        internal const string FeatureAccessLevelNotFoundFormat = "{0}_{1}";

        /// <summary>
        /// The 12NC the database holds for a device whose code is not known.
        /// </summary>
        internal const string WrongTwelveNcValue = "0";
    }
}
