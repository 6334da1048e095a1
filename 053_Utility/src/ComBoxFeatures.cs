namespace Utility
{
    /// <summary>
    /// Keys of the Com Box feature.
    /// </summary>
    public class ComBoxFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "ComBox";
        public string LongName => "Com Box";
        public string ShortName => "Com Box";
        public static string StaticLight_ST => "StaticLight_ST";
        public static string GetStaticLightDisplayLongName() => "Static Light";
        public static string AbsoluteModulationLevel_BD => "AbsoluteModulationLevel_BD";
        public static string GetAbsoluteModulationLevelDisplayLongName() => "Absolute Modulation Level";
        public string Values => "Values";
        public string DimmingInterface => "DimmingInterface";
        public string IntelligentLuminaire => "IntelligentLuminaire";
        public string LampLifeTime => "LampLifeTime";
        public string LampTechnology => "LampTechnology";
        public string LuxLumGain => "LuxLumGain";
        public string NumberOfDrivers => "NumberOfDrivers";
        public string NumberOfLamps => "NumberOfLamps";
        public string PhotocellOffLevel => "PhotocellOffLevel";
        public string PhotocellOnLevel => "PhotocellOnLevel";
        public string Switching => "Switching";
    }
}
