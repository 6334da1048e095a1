namespace Utility
{
    /// <summary>
    /// Keys of the Clo Multi Channel feature.
    /// </summary>
    public class CloMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CloMultiChannel";
        public string LongName => "Clo Multi Channel";
        public string ShortName => "Clo Multi Channel";
        public string Enabled => "Enabled";
        public string NumberOfActiveChannels => "NumberOfActiveChannels";
        public string ChannelOneSettings => "ChannelOneSettings";
        public string ChannelTwoSettings => "ChannelTwoSettings";
        public string ChannelThreeSettings => "ChannelThreeSettings";
        public string ChannelFourSettings => "ChannelFourSettings";
        public string ChannelFiveSettings => "ChannelFiveSettings";
        public string ChannelSixSettings => "ChannelSixSettings";
        public string Values => "Values";
        public string WorkingHours => "WorkingHours";
        public string DimLevel => "DimLevel";
    }
}
