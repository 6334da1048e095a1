namespace Utility
{
    /// <summary>
    /// Keys of the Dali 102 DC feature.
    /// </summary>
    public class Dali102DCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Dali102DC";
        public string LongName => "Dali 102 DC";
        public string ShortName => "Dali 102 DC";
        public string ChannelOneSettings => "ChannelOneSettings";
        public string PowerOnLevel_1 => "PowerOnLevel_1";
        public string SystemFailureLevel_1 => "SystemFailureLevel_1";
        public string MinLevel_1 => "MinLevel_1";
        public string MaxLevel_1 => "MaxLevel_1";
        public string FadeRate_1 => "FadeRate_1";
        public string FadeTime_1 => "FadeTime_1";
        public string ExtendedFadeTimeBase_1 => "ExtendedFadeTimeBase_1";
        public string ExtendedFadeTimeMultiplier_1 => "ExtendedFadeTimeMultiplier_1";
        public string ShortAddress_1 => "ShortAddress_1";
        public string OperatingMode_1 => "OperatingMode_1";
        public string GearGroups_1 => "GearGroups_1";
        public string Scene0_1 => "Scene0_1";
        public string Scene1_1 => "Scene1_1";
        public string Scene2_1 => "Scene2_1";
        public string Scene3_1 => "Scene3_1";
        public string Scene4_1 => "Scene4_1";
        public string Scene5_1 => "Scene5_1";
        public string Scene6_1 => "Scene6_1";
        public string Scene7_1 => "Scene7_1";
        public string Scene8_1 => "Scene8_1";
        public string Scene9_1 => "Scene9_1";
        public string Scene10_1 => "Scene10_1";
        public string Scene11_1 => "Scene11_1";
        public string Scene12_1 => "Scene12_1";
        public string Scene13_1 => "Scene13_1";
        public string Scene14_1 => "Scene14_1";
        public string Scene15_1 => "Scene15_1";
        public string ChannelTwoSettings => "ChannelTwoSettings";
        public string PowerOnLevel_2 => "PowerOnLevel_2";
        public string SystemFailureLevel_2 => "SystemFailureLevel_2";
        public string MinLevel_2 => "MinLevel_2";
        public string MaxLevel_2 => "MaxLevel_2";
        public string FadeRate_2 => "FadeRate_2";
        public string FadeTime_2 => "FadeTime_2";
        public string ExtendedFadeTimeBase_2 => "ExtendedFadeTimeBase_2";
        public string ExtendedFadeTimeMultiplier_2 => "ExtendedFadeTimeMultiplier_2";
        public string ShortAddress_2 => "ShortAddress_2";
        public string OperatingMode_2 => "OperatingMode_2";
        public string GearGroups_2 => "GearGroups_2";
        public string Scene0_2 => "Scene0_2";
        public string Scene1_2 => "Scene1_2";
        public string Scene2_2 => "Scene2_2";
        public string Scene3_2 => "Scene3_2";
        public string Scene4_2 => "Scene4_2";
        public string Scene5_2 => "Scene5_2";
        public string Scene6_2 => "Scene6_2";
        public string Scene7_2 => "Scene7_2";
        public string Scene8_2 => "Scene8_2";
        public string Scene9_2 => "Scene9_2";
        public string Scene10_2 => "Scene10_2";
        public string Scene11_2 => "Scene11_2";
        public string Scene12_2 => "Scene12_2";
        public string Scene13_2 => "Scene13_2";
        public string Scene14_2 => "Scene14_2";
        public string Scene15_2 => "Scene15_2";
        public string Values_1 => "Values_1";
        public string Values_2 => "Values_2";
    }
}
