namespace Utility
{
    /// <summary>
    /// Keys of the DC emergency feature (043_FeatureEmergency). Its id is not Dali202's "Emergency",
    /// so the plugin loader finds each plugin by its own id.
    /// </summary>
    public class EmergencyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DcEmergency";
        public string LongName => "Emergency";
        public string ShortName => "Emergency";
        public string EmergencyEnabled => "EmergencyEnabled";
        public string EmergencyDimmingEnabled => "EmergencyDimmingEnabled";
        public string EmergencyLevel => "EmergencyLevel";
        public string EmergencyLevelInArcPower => "EmergencyLevelInArcPower";
    }
}
