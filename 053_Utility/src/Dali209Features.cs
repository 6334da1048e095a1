using Utility;

namespace Utility
{
    /// <summary>
    /// Colour temperature keys; sixteen scene keys run CCT_Scene0 to CCT_Scene15, matching sixteen
    /// scene slots in the multi-channel class.
    /// </summary>
    public class Dali209Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "DCT";
        public string LongName => "Dali_209";
        public string ShortName => "Tunable White";
        /// <summary>
        /// Property name carries the class suffix while the key does not.
        /// </summary>
        public string PowerOnCCTDali209 => "Power On CCT";
        public string SystemFailureCCT => "System Failure CCT";
        public string CCTCoolest => "CCT Coolest";
        public string CCTWarmest => "CCT Warmest";
        public string CCTStep => "CCT Step";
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
    }
}
