namespace Utility
{
    /// <summary>
    /// Keys of the Fcc Red feature.
    /// </summary>
    public class FccRedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "FccRed";
        public string LongName => "Fcc Red";
        public string ShortName => "Fcc Red";
        public string FRTExecutionState => "FRTExecutionState";
        public string GetFRTExecutionError() => "FRT Execution Error";
        public string FRTTestId => "FRTTestId";
        public string GetFRTTestId() => "FRT Test Id";
        public string WirelessInterface => "WirelessInterface";
        public string GetWirelessIntefaceName() => "Wireless Interface";
        public string Channel => "Channel";
        public string GetWirelessChannelName() => "Wireless Channel";
        public string LightLevel => "LightLevel";
        public string GetWirelessLightLevelName() => "Wireless Light Level";
        public string Values => "Values";
    }
}
