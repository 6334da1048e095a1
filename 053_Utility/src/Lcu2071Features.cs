namespace Utility
{
    /// <summary>
    /// Keys of the Lcu 2071 feature.
    /// </summary>
    public class Lcu2071Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "Lcu2071";
        public string LongName => "Lcu 2071";
        public string ShortName => "Lcu 2071";
        public string SceneValues => "SceneValues";
        public string GetSceneValuesDisplayLongName() => "Scene Values";
        public string RedSceneSettings => "RedSceneSettings";
        public string GetRedSceneSettingsDisplayLongName() => "Red Scene Settings";
        public string PurpleSceneSettings => "PurpleSceneSettings";
        public string GetPurpleSceneSettingsDisplayLongName() => "Purple Scene Settings";
        public string GreenSceneSettings => "GreenSceneSettings";
        public string GetGreenSceneSettingsDisplayLongName() => "Green Scene Settings";
        public string YellowSceneSettings => "YellowSceneSettings";
        public string GetYellowSceneSettingsDisplayLongName() => "Yellow Scene Settings";
        public string Lcu2071Script => "Lcu2071Script";
    }
}
