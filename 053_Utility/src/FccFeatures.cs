namespace Utility
{
    /// <summary>
    /// Keys of the Fcc feature.
    /// </summary>
    public class FccFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Fcc";
        public string LongName => "Fcc";
        public string ShortName => "Fcc";
        public string Enabled => "Enabled";
        public string TestId => "TestId";
        public string ZigBeeChannel => "ZigBeeChannel";
        public string TxPower => "TxPower";
        public string LightLevel => "LightLevel";
        public string Crc => "Crc";
    }
}
