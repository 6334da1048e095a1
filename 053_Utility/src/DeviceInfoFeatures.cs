/*
 * Names the device info feature, with id and short name "DevInfo" and six keys for model, label,
 * order code and three LED codes. Each of the six keys is the same text as its property name.
 */
using Utility;


namespace Utility
{
    public class DeviceInfoFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DevInfo";
        public string LongName => "Device Info";
        public string ShortName => "DevInfo";
        public string DeviceModel => "DeviceModel";
        public string DeviceLabel => "DeviceLabel";
        public string OrderCode => "OrderCode";
        public string LedReferenceBinCode => "LedReferenceBinCode";
        public string LedColorCode => "LedColorCode";
        public string LedBinCode => "LedBinCode";
    }
}
