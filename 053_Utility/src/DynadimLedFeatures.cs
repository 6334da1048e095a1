namespace Utility
{
    /// <summary>
    /// Keys of the Dynadim Led feature.
    /// </summary>
    public class DynadimLedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DynadimLed";
        public string LongName => "Dynadim Led";
        public string ShortName => "Dynadim Led";
        public string GetDynadimLedDisplayLongName() => "Dynadim Led";
        public string Override => "Override";
        public string MidnightLine => "MidnightLine";
        public string Scenes => "Scenes";
        public string TimeBased => "TimeBased";
        public string MinDimLevel => "MinDimLevel";
        public string SceneHour => "Hour";
        public string SceneMinute => "Minute";
        public string SceneLevel => "DimLevel";
    }
}
