/*
 * Holds fixed string keys for a four-channel settings feature. Each channel gets the same set of
 * parameter names, suffixed _MC_1 to _MC_4. Every member is a getter-only property or method that
 * returns a literal, so there is no state and no call order to keep. FeatureId, LongName and
 * ShortName give the feature's own identity strings, and the rest name its parameters and channel
 * settings. Each key must be read from its property as written, because several keys break the
 * common pattern.
 */
using Utility;

namespace Utility
{
    public class Dali102MCFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// FeatureId is "ForceUpdate", a different string from LongName and ShortName below.
        /// </summary>
        public string FeatureId => "ForceUpdate";
        /// <summary>
        /// LongName and ShortName both return "MC_2Ch", the same literal that ChannelTwoSettings_MC
        /// returns, so comparing strings alone cannot tell the feature name from the channel-two
        /// settings key.
        /// </summary>
        public string LongName => "MC_2Ch";
        public string ShortName => "MC_2Ch";
        /// <summary>
        /// Channel 1 block: each key is the parameter name plus the suffix _MC_1. The channel 2, 3
        /// and 4 blocks below repeat the same names in the same order with _MC_2, _MC_3 and _MC_4.
        /// </summary>
        public string PowerOnLevel_MC_1 => "PowerOnLevel_MC_1";
        public string SystemFailureLevel_MC_1 => "SystemFailureLevel_MC_1";
        public string MinLevel_MC_1 => "MinLevel_MC_1";
        public string MaxLevel_MC_1 => "MaxLevel_MC_1";
        /// <summary>
        /// Several keys keep spaces and lower case exactly as written, for example "Fade
        /// rate_MC_1". They have to be matched character for character and cannot be rebuilt from
        /// the property name.
        /// </summary>
        public string FadeRate_MC_1 => "Fade rate_MC_1";
        public string FadeTime_MC_1 => "Fade time_MC_1";
        public string ExtendedFadeTimeBase_MC_1 => "Extended fade time base_MC_1";
        public string ExtendedFadeTimeMultiplier_MC_1 => "Extended fade time multiplier_MC_1";
        /// <summary>
        /// The key "Short address_MC_1" has a space and a lower-case a, unlike the property name
        /// ShortAddress_MC_1.
        /// </summary>
        public string ShortAddress_MC_1 => "Short address_MC_1";
        public string OperatingMode_MC_1 => "Operating mode_MC_1";
        /// <summary>
        /// The property name is plural, but the key is the singular "Gear group_MC_1", and the same
        /// holds for channels 2 to 4.
        /// </summary>
        public string GearGroups_MC_1 => "Gear group_MC_1";
        /// <summary>
        /// Scene keys run from scene0 to scene15, sixteen per channel, all in lower case. Scene n
        /// of channel c is "scene" + n + "_MC_" + c, so scene 12 on channel 3 gives "scene12_MC_3".
        /// </summary>
        public string Scene0_MC_1 => "scene0_MC_1";
        public string Scene1_MC_1 => "scene1_MC_1";
        public string Scene2_MC_1 => "scene2_MC_1";
        public string Scene3_MC_1 => "scene3_MC_1";
        public string Scene4_MC_1 => "scene4_MC_1";
        public string Scene5_MC_1 => "scene5_MC_1";
        public string Scene6_MC_1 => "scene6_MC_1";
        public string Scene7_MC_1 => "scene7_MC_1";
        public string Scene8_MC_1 => "scene8_MC_1";
        public string Scene9_MC_1 => "scene9_MC_1";
        public string Scene10_MC_1 => "scene10_MC_1";
        public string Scene11_MC_1 => "scene11_MC_1";
        public string Scene12_MC_1 => "scene12_MC_1";
        public string Scene13_MC_1 => "scene13_MC_1";
        public string Scene14_MC_1 => "scene14_MC_1";
        public string Scene15_MC_1 => "scene15_MC_1";
        /// <summary>
        /// The values key does not follow the _MC_n suffix. Channel 1 returns plain "Values",
        /// channel 2 "Values_2", channel 3 "ValuesMC3" and channel 4 "Values_4", so each must be
        /// taken from its own property rather than built from the channel number.
        /// </summary>
        public string Values_1 => "Values";
        public string PowerOnLevel_MC_2 => "PowerOnLevel_MC_2";
        public string SystemFailureLevel_MC_2 => "SystemFailureLevel_MC_2";
        public string MinLevel_MC_2 => "MinLevel_MC_2";
        public string MaxLevel_MC_2 => "MaxLevel_MC_2";
        public string FadeRate_MC_2 => "Fade rate_MC_2";
        public string FadeTime_MC_2 => "Fade time_MC_2";
        public string ExtendedFadeTimeBase_MC_2 => "Extended fade time base_MC_2";
        public string ExtendedFadeTimeMultiplier_MC_2 => "Extended fade time multiplier_MC_2";
        public string ShortAddress_MC_2 => "Short address_MC_2";
        public string OperatingMode_MC_2 => "Operating mode_MC_2";
        public string GearGroups_MC_2 => "Gear group_MC_2";
        public string Scene0_MC_2 => "scene0_MC_2";
        public string Scene1_MC_2 => "scene1_MC_2";
        public string Scene2_MC_2 => "scene2_MC_2";
        public string Scene3_MC_2 => "scene3_MC_2";
        public string Scene4_MC_2 => "scene4_MC_2";
        public string Scene5_MC_2 => "scene5_MC_2";
        public string Scene6_MC_2 => "scene6_MC_2";
        public string Scene7_MC_2 => "scene7_MC_2";
        public string Scene8_MC_2 => "scene8_MC_2";
        public string Scene9_MC_2 => "scene9_MC_2";
        public string Scene10_MC_2 => "scene10_MC_2";
        public string Scene11_MC_2 => "scene11_MC_2";
        public string Scene12_MC_2 => "scene12_MC_2";
        public string Scene13_MC_2 => "scene13_MC_2";
        public string Scene14_MC_2 => "scene14_MC_2";
        public string Scene15_MC_2 => "scene15_MC_2";
        public string Values_2 => "Values_2";
        public string PowerOnLevel_MC_3 => "PowerOnLevel_MC_3";
        public string SystemFailureLevel_MC_3 => "SystemFailureLevel_MC_3";
        public string MinLevel_MC_3 => "MinLevel_MC_3";
        public string MaxLevel_MC_3 => "MaxLevel_MC_3";
        public string FadeRate_MC_3 => "Fade rate_MC_3";
        public string FadeTime_MC_3 => "Fade time_MC_3";
        public string ExtendedFadeTimeBase_MC_3 => "Extended fade time base_MC_3";
        public string ExtendedFadeTimeMultiplier_MC_3 => "Extended fade time multiplier_MC_3";
        public string ShortAddress_MC_3 => "Short address_MC_3";
        public string OperatingMode_MC_3 => "Operating mode_MC_3";
        public string GearGroups_MC_3 => "Gear group_MC_3";
        public string Scene0_MC_3 => "scene0_MC_3";
        public string Scene1_MC_3 => "scene1_MC_3";
        public string Scene2_MC_3 => "scene2_MC_3";
        public string Scene3_MC_3 => "scene3_MC_3";
        public string Scene4_MC_3 => "scene4_MC_3";
        public string Scene5_MC_3 => "scene5_MC_3";
        public string Scene6_MC_3 => "scene6_MC_3";
        public string Scene7_MC_3 => "scene7_MC_3";
        public string Scene8_MC_3 => "scene8_MC_3";
        public string Scene9_MC_3 => "scene9_MC_3";
        public string Scene10_MC_3 => "scene10_MC_3";
        public string Scene11_MC_3 => "scene11_MC_3";
        public string Scene12_MC_3 => "scene12_MC_3";
        public string Scene13_MC_3 => "scene13_MC_3";
        public string Scene14_MC_3 => "scene14_MC_3";
        public string Scene15_MC_3 => "scene15_MC_3";
        /// <summary>
        /// Channel 3's values key is "ValuesMC3", with no underscore, unlike "Values_2" and
        /// "Values_4".
        /// </summary>
        public string Values_3 => "ValuesMC3";
        public string PowerOnLevel_MC_4 => "PowerOnLevel_MC_4";
        public string SystemFailureLevel_MC_4 => "SystemFailureLevel_MC_4";
        public string MinLevel_MC_4 => "MinLevel_MC_4";
        public string MaxLevel_MC_4 => "MaxLevel_MC_4";
        public string FadeRate_MC_4 => "Fade rate_MC_4";
        public string FadeTime_MC_4 => "Fade time_MC_4";
        public string ExtendedFadeTimeBase_MC_4 => "Extended fade time base_MC_4";
        public string ExtendedFadeTimeMultiplier_MC_4 => "Extended fade time multiplier_MC_4";
        public string ShortAddress_MC_4 => "Short address_MC_4";
        public string OperatingMode_MC_4 => "Operating mode_MC_4";
        public string GearGroups_MC_4 => "Gear group_MC_4";
        public string Scene0_MC_4 => "scene0_MC_4";
        public string Scene1_MC_4 => "scene1_MC_4";
        public string Scene2_MC_4 => "scene2_MC_4";
        public string Scene3_MC_4 => "scene3_MC_4";
        public string Scene4_MC_4 => "scene4_MC_4";
        public string Scene5_MC_4 => "scene5_MC_4";
        public string Scene6_MC_4 => "scene6_MC_4";
        public string Scene7_MC_4 => "scene7_MC_4";
        public string Scene8_MC_4 => "scene8_MC_4";
        public string Scene9_MC_4 => "scene9_MC_4";
        public string Scene10_MC_4 => "scene10_MC_4";
        public string Scene11_MC_4 => "scene11_MC_4";
        public string Scene12_MC_4 => "scene12_MC_4";
        public string Scene13_MC_4 => "scene13_MC_4";
        public string Scene14_MC_4 => "scene14_MC_4";
        public string Scene15_MC_4 => "scene15_MC_4";
        public string Values_4 => "Values_4";
        /// <summary>
        /// The four channel settings keys follow "MC_" + n + "Ch" for n from 1 to 4, so channel 4
        /// gives "MC_4Ch".
        /// </summary>
        public string ChannelOneSettings_MC => "MC_1Ch";
        public string ChannelTwoSettings_MC => "MC_2Ch";
        public string ChannelThreeSettings_MC => "MC_3Ch";
        public string ChannelFourSettings_MC => "MC_4Ch";

        /// <summary>
        /// Display names are given only for channels three and four. These methods take no input
        /// and return fixed text.
        /// </summary>
        public string GetChannelThreeSettings_MCDisplayLongName() => "Channel Three Settings MC";
        public string GetChannelFourSettings_MCDisplayLongName() => "Channel Four Settings MC";
    }
}
