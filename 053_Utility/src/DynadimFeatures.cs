namespace Utility
{
    /// <summary>
    /// Keys of the Dynadim feature.
    /// </summary>
    public class DynadimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Dynadim";
        public string LongName => "Dynadim";
        public string ShortName => "Dynadim";
        public string Override => "Override";
        public string Scenes => "Scenes";
        public string MinDimLevel => "MinDimLevel";
        public string TimeBased => "TimeBased";
        public string NumberOfScenes => "NumberOfScenes";
        public string MidnightLine => "MidnightLine";
        public string LightLevel => "LightLevel";
        public string Enabled => "Enabled";
        public string Hour => "Hour";
        public string Minute => "Minute";
        public string DimLevel => "DimLevel";
        public string Fade => "Fade";
        public string Cct => "Cct";
        public string Valid => "Valid";
    }
}
