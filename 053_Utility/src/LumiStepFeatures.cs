namespace Utility
{
    /// <summary>
    /// Keys of the Lumi Step feature.
    /// </summary>
    public class LumiStepFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "LumiStep";
        public string LongName => "Lumi Step";
        public string ShortName => "Lumi Step";
        public string Scenes => "Scenes";
        public string Enabled => "Enabled";
        public string DimPeriod => "DimPeriod";
        public string DimLevel => "DimLevel";
        public string dataValidity_1006 => "dataValidity_1006";
    }
}
