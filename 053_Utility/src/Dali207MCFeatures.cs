using Utility;

namespace Utility
{
    /// <summary>
    /// Four-channel form: every channel returns the same fast fade and dimming curve key, so the
    /// channel settings group keys below are what separate them.
    /// </summary>
    public class Dali207MCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MxLti";
        public string LongName => "Dali_207_MC";
        public string ShortName => "Static";
        /// <summary>
        /// These keys carry an "MC" suffix, unlike the single- and two-channel classes, so the
        /// stored names differ between variants.
        /// </summary>
        public string Channel1FastFadeTimeMC => "FastFadeTimeMC";
        public string Channel1DimmingCurveMC => "DimmingCurveMC";
        public string Channel2FastFadeTimeMC => "FastFadeTimeMC";
        public string Channel2DimmingCurveMC => "DimmingCurveMC";
        public string Channel3FastFadeTimeMC => "FastFadeTimeMC";
        public string Channel3DimmingCurveMC => "DimmingCurveMC";
        public string Channel4FastFadeTimeMC => "FastFadeTimeMC";
        public string Channel4DimmingCurveMC => "DimmingCurveMC";
        public string Dali207MCChannelValues => "Dali 207 MC Channel Values";
        public string ChannelOneSettingsMC => "Dali207MC1Ch";
        public string ChannelTwoSettingsMC => "Dali207MC2Ch";
        public string ChannelThreeSettingsMC => "Dali207MC3Ch";
        public string ChannelFourSettingsMC => "Dali207MC4Ch";
        public string Values => "Values";
    }
}
