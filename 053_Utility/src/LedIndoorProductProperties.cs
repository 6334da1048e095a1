namespace Utility
{
    /// <summary>
    /// Keys of the Led Indoor Product Properties.
    /// </summary>
    public class LedIndoorProductProperties : BaseFeatures, IFeatures
    {
        public string FeatureId => "LedIndoorProductProperties";
        public string LongName => "Led Indoor Product Properties";
        public string ShortName => "Led Indoor Product Properties";
    }
}
