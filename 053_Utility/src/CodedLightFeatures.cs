namespace Utility
{
    /// <summary>
    /// Keys of the Coded Light feature.
    /// </summary>
    public class CodedLightFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedLight";
        public string LongName => "Coded Light";
        public string ShortName => "Coded Light";
        public string Enabled => "Enabled";
    }
}
