/*
 * Names the single-channel static feature: FeatureId "Static", long name "DiLti", short name
 * "Static", with FastFadeTime and DimmingCurve keys and their spaced display names.
 */
using Utility;

namespace Utility
{
    public class Dali207Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "Static";
        public string LongName => "DiLti";
        public string ShortName => "Static";
        public string FastFadeTime => "FastFadeTime";
        public string DimmingCurve => "DimmingCurve";
        public string Values => "Values";

        public string GetFastFadeTimeDisplayLongName() => "Fast Fade Time";
        public string GetDimmingCurveDisplayLongName() => "Dimming Curve";
    }
}
