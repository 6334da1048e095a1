namespace Utility
{
    /// <summary>
    /// Keys of the Power Box feature.
    /// </summary>
    public class PowerBoxFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "PowerBox";
        public string LongName => "Power Box";
        public string ShortName => "Power Box";
        public string DeviceInfo => "DeviceInfo";
        public string SwVersion => "SwVersion";
        public string SerialNumber => "SerialNumber";
        public string CommercialDesignationLlc => "CommercialDesignationLlc";
        public string CommercialDesignation10Nc => "CommercialDesignation10Nc";
    }
}
