namespace Utility
{
    /// <summary>
    /// Keys of the Clo Hid feature.
    /// </summary>
    public class CloHidFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CloHid";
        public string LongName => "Clo Hid";
        public string ShortName => "Clo Hid";
        public string Enabled => "Enabled";
        public string ResetEnabled => "ResetEnabled";
    }
}
