namespace FeatureDali102DC
{
    /// <summary>
    /// The script ids the device's feature list names for this feature.
    /// </summary>
    internal static class ScriptIds
    {
        public const string VersioningAndCreateNewPlugin = "VersioningAndCreateNewPlugin";
    }
}
