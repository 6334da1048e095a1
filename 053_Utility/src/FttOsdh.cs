namespace Utility
{
    /// <summary>
    /// Keys of the Ftt Osdh feature.
    /// </summary>
    public class FttOsdh : BaseFeatures, IFeatures
    {
        public string FeatureId => "FttOsdh";
        public string LongName => "Ftt Osdh";
        public string ShortName => "Ftt Osdh";
    }
}
