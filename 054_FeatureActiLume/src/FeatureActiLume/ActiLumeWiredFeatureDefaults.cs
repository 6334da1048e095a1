namespace FeatureActiLume
{
    /// <summary>
    /// Name of the scene group parameter; the name is its own text.
    /// </summary>
    public static class ActiLumeWiredFeatureDefaults
    {
        public const string WIRED_SCENE_PARAMETERS_FEATURE_GROUP = "WIRED_SCENE_PARAMETERS_FEATURE_GROUP";
    }
}
