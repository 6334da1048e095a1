namespace Utility
{
    /// <summary>
    /// Keys of the Min Dim Level feature.
    /// </summary>
    public class MinDimLevelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MinDimLevel";
        public string LongName => "Min Dim Level";
        public string ShortName => "Min Dim Level";
        public string Enabled => "Enabled";
        public string Value => "Value";
        public string PhysicalMinDimLevel => "PhysicalMinDimLevel";
    }
}
