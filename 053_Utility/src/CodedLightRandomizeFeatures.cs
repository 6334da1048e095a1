namespace Utility
{
    /// <summary>
    /// Keys of the Coded Light Randomize feature.
    /// </summary>
    public class CodedLightRandomizeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedLightRandomize";
        public string LongName => "Coded Light Randomize";
        public string ShortName => "Coded Light Randomize";
        public string Enabled => "Enabled";
    }
}
