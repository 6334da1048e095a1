namespace FeatureWelvilor
{
    /// <summary>
    /// One feature that the Welvilor unlock can enable on the device: its feature id and whether it
    /// is selected. The constants are the endings (lower case) of the feature ids that the scripts
    /// treat apart.
    /// </summary>
    public class WelvilorFeature
    {
        public const string FEATURE_LOCATE = "locate";
        public const string FEATURE_LTL = "ltl";
        public const string FEATURE_MULTI_CHANNEL = "multichannel";

        public WelvilorFeature(string featureId, bool selected)
        {
            FeatureId = featureId;
            Selected = selected;
        }

        public string FeatureId { get; }

        public bool Selected { get; set; }

        public WelvilorFeature Clone()
        {
            return new WelvilorFeature(FeatureId, Selected);
        }
    }
}
