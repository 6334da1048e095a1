namespace Utility
{
    /// <summary>
    /// Keys of the Coded Light Injector feature.
    /// </summary>
    public class CodedLightInjectorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedLightInjector";
        public string LongName => "Coded Light Injector";
        public string ShortName => "Coded Light Injector";
        public string UseCrc => "UseCrc";
        public string CrcPreloadValue => "CrcPreloadValue";
        public string Imi => "Imi";
        public string Ipi => "Ipi";
        public string UseRandomData => "UseRandomData";
        public string Enabled => "Enabled";
        public string SymbolRate => "SymbolRate";
        public string ModulationDepth => "ModulationDepth";
        public string AbsRel => "AbsRel";
        public string DataLength => "DataLength";
        public string CodedLightData => "CodedLightData";
        public string Crc => "Crc";
    }
}
