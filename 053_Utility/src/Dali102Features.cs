namespace Utility
{
    /// <summary>
    /// Keys of the Dali 102 feature.
    /// </summary>
    public class Dali102Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "Dali102";
        public string LongName => "Dali 102";
        public string ShortName => "Dali 102";
        public string PowerOnLevel => "PowerOnLevel";
        public string GetPowerOnLevelDisplayLongName() => "Power On Level";
        public string SystemFailureLevel => "SystemFailureLevel";
        public string GetSystemFailureLevelDisplayLongName() => "System Failure Level";
        public string MinLevel => "MinLevel";
        public string GetMinDimDaliLevelDisplayLongName() => "Min Dim Dali Level";
        public string MaxLevel => "MaxLevel";
        public string GetMaxLevelDisplayLongName() => "Max Level";
        public string FadeRate => "FadeRate";
        public string GetFadeRateDisplayLongName() => "Fade Rate";
        public string ExtendedFadeTimeBase => "ExtendedFadeTimeBase";
        public string GetExtendedFadingTimeBaseDisplayLongName() => "Extended Fading Time Base";
        public string ExtendedFadeTimeMultiplier => "ExtendedFadeTimeMultiplier";
        public string GetExtendedFadingTimeMultiplierDisplayLongName() => "Extended Fading Time Multiplier";
        public string ShortAddress => "ShortAddress";
        public string GetShortAddressDisplayLongName() => "Short Address";
        public string OperatingMode => "OperatingMode";
        public string GetOperatingModeDisplayLongName() => "Operating Mode";
        public string GearGroups => "GearGroups";
        public string GetGroupMembershipDisplayLongName() => "Group Membership";
        public string Scene0 => "Scene0";
        public string GetScene0DisplayLongName() => "Scene 0";
        public string Scene1 => "Scene1";
        public string GetScene1DisplayLongName() => "Scene 1";
        public string Scene2 => "Scene2";
        public string GetScene2DisplayLongName() => "Scene 2";
        public string Scene3 => "Scene3";
        public string GetScene3DisplayLongName() => "Scene 3";
        public string Scene4 => "Scene4";
        public string GetScene4DisplayLongName() => "Scene 4";
        public string Scene5 => "Scene5";
        public string GetScene5DisplayLongName() => "Scene 5";
        public string Scene6 => "Scene6";
        public string GetScene6DisplayLongName() => "Scene 6";
        public string Scene7 => "Scene7";
        public string GetScene7DisplayLongName() => "Scene 7";
        public string Scene8 => "Scene8";
        public string GetScene8DisplayLongName() => "Scene 8";
        public string Scene9 => "Scene9";
        public string GetScene9DisplayLongName() => "Scene 9";
        public string Scene10 => "Scene10";
        public string GetScene10DisplayLongName() => "Scene 10";
        public string Scene11 => "Scene11";
        public string GetScene11DisplayLongName() => "Scene 11";
        public string Scene12 => "Scene12";
        public string GetScene12DisplayLongName() => "Scene 12";
        public string Scene13 => "Scene13";
        public string GetScene13DisplayLongName() => "Scene 13";
        public string Scene14 => "Scene14";
        public string GetScene14DisplayLongName() => "Scene 14";
        public string Scene15 => "Scene15";
        public string GetScene15DisplayLongName() => "Scene 15";
        public string FadeTime => "FadeTime";
        public string Values => "Values";
        public string Scene => "Scene";
    }
}
