namespace Utility
{
    /// <summary>
    /// Keys of the Com Box Read Only feature.
    /// </summary>
    public class ComBoxReadOnlyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "ComBoxReadOnly";
        public string LongName => "Com Box Read Only";
        public string ShortName => "Com Box Read Only";
        public string DeviceInfo => "DeviceInfo";
        public string SwVersion => "SwVersion";
        public string CtcId => "CtcId";
        public string ModemHwSwVersion => "ModemHwSwVersion";
        public string CommercialDesignationLlc => "CommercialDesignationLlc";
        public string CommercialDesignation10Nc => "CommercialDesignation10Nc";
    }
}
