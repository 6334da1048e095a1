namespace Utility
{
    /// <summary>
    /// Keys of the Line Switch feature.
    /// </summary>
    public class LineSwitchFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "LineSwitch";
        public string LongName => "Line Switch";
        public string ShortName => "Line Switch";
        public string Enabled => "Enabled";
        public string Values => "Values";
        public string LowVoltageLevel => "LowVoltageLevel";
        public string HighVoltageLevel => "HighVoltageLevel";
        public string FadeValues => "FadeValues";
        public string FadeOnTime => "FadeOnTime";
        public string SwitchOffDelayTime => "SwitchOffDelayTime";
        public string FadeOffTime => "FadeOffTime";
        public string LevelTwoEnabled => "LevelTwoEnabled";
        public string LevelTwoDelayTime => "LevelTwoDelayTime";
        public string LevelTwoValue => "LevelTwoValue";
        public string MinDimLevel => "MinDimLevel";
        public string GetLevelTwoEnabledDisplayLongName() => "Level Two Enabled";
        public string GetLevelTwoDelayTimeDisplayLongName() => "Level Two Delay Time";
        public string GetLevelTwoValueDisplayLongName() => "Level Two Value";
    }
}
