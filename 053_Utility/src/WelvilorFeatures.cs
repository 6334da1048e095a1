namespace Utility
{
    /// <summary>
    /// Keys of the Welvilor feature.
    /// </summary>
    public class WelvilorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Welvilor";
        public string LongName => "Welvilor";
        public string ShortName => "Welvilor";
        public string EnabledFeatures => "EnabledFeatures";
        public string Password => "Password";
        public string Enabled => "Enabled";
    }
}
