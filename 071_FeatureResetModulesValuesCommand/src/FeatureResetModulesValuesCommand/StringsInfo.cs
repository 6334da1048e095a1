namespace FeatureResetModulesValuesCommand
{
    /// <summary>
    /// Base name of the embedded resources read by <see cref="Strings"/>.
    /// </summary>
    internal static class StringsInfo
    {
        public const string File = "FeatureResetModulesValuesCommand.Strings";
    }
}
