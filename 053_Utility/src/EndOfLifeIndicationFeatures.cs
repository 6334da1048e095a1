namespace Utility
{
    /// <summary>
    /// Keys of the End Of Life Indication feature.
    /// </summary>
    public class EndOfLifeIndicationFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "EndOfLifeIndication";
        public string LongName => "End Of Life Indication";
        public string ShortName => "End Of Life Indication";
        public string Enabled => "Enabled";
        public string Value => "Value";
    }
}
