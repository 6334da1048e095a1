namespace FeatureActiLume
{
    /// <summary>
    /// Names of the scene group parameters; each name is its own text.
    /// </summary>
    public static class ActiLumeFeatureStrings
    {
        public const string ACTILUME_SCENE_DIM_LEVEL = "ACTILUME_SCENE_DIM_LEVEL";
        public const string ACTILUME_SCENE_ENABLE_DAYLIGHT = "ACTILUME_SCENE_ENABLE_DAYLIGHT";
        public const string ACTILUME_SCENE_OVERRIDE_DAYLIGHT = "ACTILUME_SCENE_OVERRIDE_DAYLIGHT";
    }
}
