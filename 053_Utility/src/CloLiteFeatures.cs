namespace Utility
{
    /// <summary>
    /// Keys of the Clo Lite feature.
    /// </summary>
    public class CloLiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CloLite";
        public string LongName => "Clo Lite";
        public string ShortName => "Clo Lite";
        public string Enabled => "Enabled";
        public string MaximumWorkingHours => "MaximumWorkingHours";
        public string InitialPowerLevel => "InitialPowerLevel";
        public string Values => "Values";
    }
}
