namespace Utility
{
    /// <summary>
    /// Keys of the Zenmetix feature.
    /// </summary>
    public class ZenmetixFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Zenmetix";
        public string LongName => "Zenmetix";
        public string ShortName => "Zenmetix";
        public string ActiveDimLevel => "ActiveDimLevel";
        public string InactiveDimLevel => "InactiveDimLevel";
        public string Enabled => "Enabled";
        public string Mode => "Mode";
        public string Polarity => "Polarity";
        public string FadeOnTime => "FadeOnTime";
        public string HoldOffDelay => "HoldOffDelay";
        public string FadeOffTime => "FadeOffTime";
        public string SwitchOffDelay => "SwitchOffDelay";
        public string EnableOutputOff => "EnableOutputOff";
    }
}
