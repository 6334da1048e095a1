namespace Utility
{
    /// <summary>
    /// Keys of the Emergency feature.
    /// </summary>
    public class EmergencyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Emergency";
        public string LongName => "Emergency";
        public string ShortName => "Emergency";
        public string EmergencyEnabled => "EmergencyEnabled";
        public string EmergencyDimmingEnabled => "EmergencyDimmingEnabled";
        public string EmergencyLevel => "EmergencyLevel";
        public string EmergencyLevelInArcPower => "EmergencyLevelInArcPower";
    }
}
