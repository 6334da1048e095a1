namespace Utility
{
    /// <summary>
    /// Keys of the Clo Dual Channel feature.
    /// </summary>
    public class CloDualChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CloDualChannel";
        public string LongName => "Clo Dual Channel";
        public string ShortName => "Clo Dual Channel";
        public string Enabled => "Enabled";
        public string ChannelOneSettings => "ChannelOneSettings";
        public string ChannelTwoSettings => "ChannelTwoSettings";
        public string Values => "Values";
    }
}
