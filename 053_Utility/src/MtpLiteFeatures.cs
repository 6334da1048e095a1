namespace Utility
{
    /// <summary>
    /// Keys of the Mtp Lite feature.
    /// </summary>
    public class MtpLiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MtpLite";
        public string LongName => "Mtp Lite";
        public string ShortName => "Mtp Lite";
        public string Enabled => "Enabled";
        public string ReadID => "ReadID";
        public string Values => "Values";
    }
}
