namespace Utility
{
    /// <summary>
    /// Keys of the Multi Config Mode feature.
    /// </summary>
    public class MultiConfigModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MultiConfigMode";
        public string LongName => "Multi Config Mode";
        public string ShortName => "Multi Config Mode";
        public string ConfigurationMode => "ConfigurationMode";
        public string GetConfigurationModeDisplayLongName() => "Configuration Mode";
        public string MultiConfigValues => "MultiConfigValues";
        public string GetMultiConfigValuesName() => "Multi Config Values";
        public string DefaultConfigurationMode => "DefaultConfigurationMode";
        public string GetDefaultConfigurationModeName() => "Default Configuration Mode";
        public string OneOf207 => "OneOf207";
        public string GetOneOf207ModeName() => "One Of 207 Mode";
        public string TwoOf207 => "TwoOf207";
        public string GetTwoOf207ModeName() => "Two Of 207 Mode";
        public string ThreeOf207 => "ThreeOf207";
        public string GetThreeOf207ModeName() => "Three Of 207 Mode";
        public string FourOf207 => "FourOf207";
        public string GetFourOf207ModeName() => "Four Of 207 Mode";
        public string OneOf209TC => "OneOf209TC";
        public string GetOneOf209TCModeName() => "One Of 209 TC Mode";
        public string TwoOf209TC => "TwoOf209TC";
        public string GetTwoOf209TCModeName() => "Two Of 209 TC Mode";
        public string OneOf209RGBWAF => "OneOf209RGBWAF";
        public string GetOneOf209RGBWAFModeName() => "One Of 209 RGBWAF Mode";
        public string OneOf209RGBWAFPlusXY => "OneOf209RGBWAFPlusXY";
        public string GetOneOf209RGBWAFPlusXYModeName() => "One Of 209 RGBWAF Plus XY Mode";
        public string OneOf207PlusOneOf209TC => "OneOf207PlusOneOf209TC";
        public string GetOneOf207PlusOneOf209TCModeName() => "One Of 207 Plus One Of 209 TC Mode";
    }
}
