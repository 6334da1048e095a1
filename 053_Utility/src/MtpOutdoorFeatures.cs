namespace Utility
{
    /// <summary>
    /// Keys of the Mtp Outdoor feature.
    /// </summary>
    public class MtpOutdoorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MtpOutdoor";
        public string LongName => "Mtp Outdoor";
        public string ShortName => "Mtp Outdoor";
        public string Values => "Values";
        public string Enabled => "Enabled";
        public string SelectedResistance => "SelectedResistance";
        public string Schedule => "Schedule";
        public string ReadID => "ReadID";
    }
}
