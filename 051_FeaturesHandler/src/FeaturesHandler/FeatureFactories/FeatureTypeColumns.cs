namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Columns of the feature type table of the device database.
    /// </summary>
    internal static class ColumnName
    {
        internal const string FeatureId = "Feature";
        internal const string FeatureType = "Type";
    }

    /// <summary>
    /// Names of the feature types.
    /// </summary>
    internal static class FeatureTypeName
    {
        internal const string Beta = "Beta";
        internal const string Canary = "Canary";
        internal const string ChildChicken = "ChildChicken";
        internal const string General = "General";
        internal const string HenSpecia = "HenSpecia";
        internal const string OtherChicken = "OtherChicken";
        internal const string ParentChicken = "ParentChicken";
    }
}
