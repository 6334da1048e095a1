namespace Utility
{
    /// <summary>
    /// Keys of the Quick Lamp Start feature.
    /// </summary>
    public class QuickLampStartFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "QuickLampStart";
        public string LongName => "Quick Lamp Start";
        public string ShortName => "Quick Lamp Start";
        public string QuickLampStartEnabled => "QuickLampStartEnabled";
    }
}
