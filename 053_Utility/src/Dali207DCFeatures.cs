/*
 * Names the two-channel DC variant of the 207 feature: id "DxLti", long name "Dali_207_DC", short
 * name "Static", with fast fade and dimming curve keys and Ch1/Ch2 channel keys.
 */
using Utility;

namespace Utility
{
    public class Dali207DCFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "DxLti";
        public string LongName => "Dali_207_DC";
        public string ShortName => "Static";
        /// <summary>
        /// Channel1FastFadeTime and Channel2FastFadeTime return the same "FastFadeTime" string, and
        /// the two DimmingCurve properties match too. Only the "Ch1" and "Ch2" keys below differ
        /// per channel.
        /// </summary>
        public string Channel1FastFadeTime => "FastFadeTime";
        public string Channel1DimmingCurve => "DimmingCurve";
        public string Channel2FastFadeTime => "FastFadeTime";
        public string Channel2DimmingCurve => "DimmingCurve";
        public string Channel1Dali207DC => "Ch1";
        public string Channel2Dali207DC => "Ch2";
        public string Dali207DCChannelValues => "Dali 207 DC Channel Values";
        public string Values => "Values";

        public string GetChannel1Dali207DCDisplayLongName() => "Channel 1 Dali 207 DC";
        public string GetChannel2Dali207DCDisplayLongName() => "Channel 2 Dali 207 DC";
        public string GetDali207DCChannelValuesDisplayLongName() => "Dali 207 DC Channel Values";
    }
}
