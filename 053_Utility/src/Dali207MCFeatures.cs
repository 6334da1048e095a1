using Utility;

namespace Utility
{
    /// <summary>
    /// Four-channel form: each channel has its own fast fade and dimming curve key.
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
        public string Channel2FastFadeTimeMC => "Channel2FastFadeTimeMC";
        public string Channel2DimmingCurveMC => "Channel2DimmingCurveMC";
        public string Channel3FastFadeTimeMC => "Channel3FastFadeTimeMC";
        public string Channel3DimmingCurveMC => "Channel3DimmingCurveMC";
        public string Channel4FastFadeTimeMC => "Channel4FastFadeTimeMC";
        public string Channel4DimmingCurveMC => "Channel4DimmingCurveMC";
        public string Dali207MCChannelValues => "Dali 207 MC Channel Values";
        public string ChannelOneSettingsMC => "Dali207MC1Ch";
        public string ChannelTwoSettingsMC => "Dali207MC2Ch";
        public string ChannelThreeSettingsMC => "Dali207MC3Ch";
        public string ChannelFourSettingsMC => "Dali207MC4Ch";
        public string Values => "Values";

        /// <summary>
        /// Highest fast fade time of channel 1, as for the single-channel 207 feature.
        /// </summary>
        public int Channel1FastFadeTimeMCLength => 11;
        /// <summary>
        /// Lowest fast fade time of channel 1.
        /// </summary>
        public int MinimumChannel1FastFadeTimeMC => 0;
        /// <summary>
        /// Highest dimming curve of channel 1 (0 standard, 1 linear), as for the single-channel 207 feature.
        /// </summary>
        public int Channel1DimmingCurveMCMaxLength => 1;
        /// <summary>
        /// Lowest dimming curve of channel 1.
        /// </summary>
        public int MinimumChannel1DimmingCurveMC => 0;
        /// <summary>
        /// Highest fast fade time of channel 2, as for the single-channel 207 feature.
        /// </summary>
        public int Channel2FastFadeTimeMCLength => 11;
        /// <summary>
        /// Lowest fast fade time of channel 2.
        /// </summary>
        public int MinimumChannel2FastFadeTimeMC => 0;
        /// <summary>
        /// Highest dimming curve of channel 2 (0 standard, 1 linear), as for the single-channel 207 feature.
        /// </summary>
        public int Channel2DimmingCurveMCMaxLength => 1;
        /// <summary>
        /// Lowest dimming curve of channel 2.
        /// </summary>
        public int MinimumChannel2DimmingCurveMC => 0;
        /// <summary>
        /// Highest channel 1 setting: the whole byte the device reports.
        /// </summary>
        public int ChannelOneSettingsMCMaxLength => byte.MaxValue;
        /// <summary>
        /// Lowest channel 1 setting.
        /// </summary>
        public int MinimumChannelOneSettingsMC => byte.MinValue;
        /// <summary>
        /// Highest channel 2 setting: the whole byte the device reports.
        /// </summary>
        public int ChannelTwoSettingsMCMaxLength => byte.MaxValue;
        /// <summary>
        /// Lowest channel 2 setting.
        /// </summary>
        public int MinimumChannelTwoSettingsMC => byte.MinValue;
        /// <summary>
        /// Highest fast fade time of channel 3, as for the single-channel 207 feature.
        /// </summary>
        public int Channel3FastFadeTimeMCLength => 11;
        /// <summary>
        /// Lowest fast fade time of channel 3.
        /// </summary>
        public int MinimumChannel3FastFadeTimeMC => 0;
        /// <summary>
        /// Highest dimming curve of channel 3 (0 standard, 1 linear), as for the single-channel 207 feature.
        /// </summary>
        public int Channel3DimmingCurveMCMaxLength => 1;
        /// <summary>
        /// Lowest dimming curve of channel 3.
        /// </summary>
        public int MinimumChannel3DimmingCurveMC => 0;
        /// <summary>
        /// Highest channel 3 setting: the whole byte the device reports.
        /// </summary>
        public int ChannelThreeSettingsMCMaxLength => byte.MaxValue;
        /// <summary>
        /// Lowest channel 3 setting.
        /// </summary>
        public int MinimumChannelThreeSettingsMC => byte.MinValue;
        /// <summary>
        /// Highest fast fade time of channel 4, as for the single-channel 207 feature.
        /// </summary>
        public int Channel4FastFadeTimeMCLength => 11;
        /// <summary>
        /// Lowest fast fade time of channel 4.
        /// </summary>
        public int MinimumChannel4FastFadeTimeMC => 0;
        /// <summary>
        /// Highest dimming curve of channel 4 (0 standard, 1 linear), as for the single-channel 207 feature.
        /// </summary>
        public int Channel4DimmingCurveMCMaxLength => 1;
        /// <summary>
        /// Lowest dimming curve of channel 4.
        /// </summary>
        public int MinimumChannel4DimmingCurveMC => 0;
        /// <summary>
        /// Highest channel 4 setting: the whole byte the device reports.
        /// </summary>
        public int ChannelFourSettingsMCMaxLength => byte.MaxValue;
        /// <summary>
        /// Lowest channel 4 setting.
        /// </summary>
        public int MinimumChannelFourSettingsMC => byte.MinValue;
    }
}
