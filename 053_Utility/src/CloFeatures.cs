namespace Utility
{
    /// <summary>
    /// Keys of the Clo feature.
    /// </summary>
    public class CloFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Clo";
        public string LongName => "Clo";
        public string ShortName => "Clo";
        public string Enabled => "Enabled";
        public string Values => "Values";
        public string Values_Time => "Values_Time";
        public string Values_DimLevel => "Values_DimLevel";
    }
}
