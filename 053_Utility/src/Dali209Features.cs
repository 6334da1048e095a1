/*
 * Gives the fixed keys for a tunable-white colour temperature feature: power-on and failure CCT,
 * coolest and warmest limits, a step, and sixteen scene keys, plus a display name for each. Every
 * member returns a literal, so there is no state and no call order. Keys and display names are
 * kept separate: the scene keys carry a CCT_ prefix, while their display names are plain "Scene
 * n". Members are read independently, and nothing here checks a value against the coolest or
 * warmest limit.
 */
using Utility;

namespace Utility
{
    public class Dali209Features : BaseFeatures, IFeatures
    {
        /// <summary>
        /// FeatureId "DCT", LongName "Dali_209" and ShortName "Tunable White" are three different
        /// strings for the same feature.
        /// </summary>
        public string FeatureId => "DCT";
        public string LongName => "Dali_209";
        public string ShortName => "Tunable White";
        /// <summary>
        /// The property name ends in Dali209, but the key is plain "Power On CCT", the same text
        /// that GetPowerOnCCTDisplayLongName returns.
        /// </summary>
        public string PowerOnCCTDali209 => "Power On CCT";
        public string SystemFailureCCT => "System Failure CCT";
        public string CCTCoolest => "CCT Coolest";
        public string CCTWarmest => "CCT Warmest";
        public string CCTStep => "CCT Step";
        /// <summary>
        /// Scene keys are "CCT_Scene" + n for n from 0 to 15, with no space, so Scene7Dali209 gives
        /// "CCT_Scene7".
        /// </summary>
        public string Scene0Dali209 => "CCT_Scene0";
        public string Scene1Dali209 => "CCT_Scene1";
        public string Scene2Dali209 => "CCT_Scene2";
        public string Scene3Dali209 => "CCT_Scene3";
        public string Scene4Dali209 => "CCT_Scene4";
        public string Scene5Dali209 => "CCT_Scene5";
        public string Scene6Dali209 => "CCT_Scene6";
        public string Scene7Dali209 => "CCT_Scene7";
        public string Scene8Dali209 => "CCT_Scene8";
        public string Scene9Dali209 => "CCT_Scene9";
        public string Scene10Dali209 => "CCT_Scene10";
        public string Scene11Dali209 => "CCT_Scene11";
        public string Scene12Dali209 => "CCT_Scene12";
        public string Scene13Dali209 => "CCT_Scene13";
        public string Scene14Dali209 => "CCT_Scene14";
        public string Scene15Dali209 => "CCT_Scene15";
        public string Values => "Values";

        public string GetPowerOnCCTDisplayLongName() => "Power On CCT";
        public string GetSystemFailureCCTDisplayLongName() => "System Failure CCT";
        public string GetCCTCoolestDisplayLongName() => "CCT Coolest";
        public string GetCCTWarmestDisplayLongName() => "CCT Warmest";
        public string GetCCTStepDisplayLongName() => "CCT Step";
        /// <summary>
        /// Scene display names have a space and no prefix. Scene 7's key is "CCT_Scene7" while its
        /// display name is "Scene 7", so one cannot stand in for the other.
        /// </summary>
        public string GetScene0DisplayLongName() => "Scene 0";
        public string GetScene1DisplayLongName() => "Scene 1";
        public string GetScene2DisplayLongName() => "Scene 2";
        public string GetScene3DisplayLongName() => "Scene 3";
        public string GetScene4DisplayLongName() => "Scene 4";
        public string GetScene5DisplayLongName() => "Scene 5";
        public string GetScene6DisplayLongName() => "Scene 6";
        public string GetScene7DisplayLongName() => "Scene 7";
        public string GetScene8DisplayLongName() => "Scene 8";
        public string GetScene9DisplayLongName() => "Scene 9";
        public string GetScene10DisplayLongName() => "Scene 10";
        public string GetScene11DisplayLongName() => "Scene 11";
        public string GetScene12DisplayLongName() => "Scene 12";
        public string GetScene13DisplayLongName() => "Scene 13";
        public string GetScene14DisplayLongName() => "Scene 14";
        public string GetScene15DisplayLongName() => "Scene 15";
    }
}
