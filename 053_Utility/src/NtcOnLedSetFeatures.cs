namespace Utility
{
    /// <summary>
    /// Keys of the Ntc On Led Set feature.
    /// </summary>
    public class NtcOnLedSetFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "NtcOnLedSet";
        public string LongName => "Ntc On Led Set";
        public string ShortName => "Ntc On Led Set";
    }
}
