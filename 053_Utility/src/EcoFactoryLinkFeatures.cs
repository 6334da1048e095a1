namespace Utility
{
    /// <summary>
    /// Keys of the Eco Factory Link feature.
    /// </summary>
    public class EcoFactoryLinkFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "EcoFactoryLink";
        public string LongName => "Eco Factory Link";
        public string ShortName => "Eco Factory Link";
        public string Luminaire => "Luminaire";
        public string LuminaireVersion => "LuminaireVersion";
    }
}
