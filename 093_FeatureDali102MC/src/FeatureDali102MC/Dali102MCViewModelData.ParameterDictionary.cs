/*
 * Builds the lookup of editable parameters for this feature and stores it in the inherited
 * Parameters property, replacing whatever dictionary was there before. There are four groups of
 * entries, suffixed _MC_1 to _MC_4, and each group has the same 27 parameters in the same order.
 * Each entry's key is also passed as the first constructor argument of its Parameter, so a lookup
 * by key returns the parameter carrying that same name. Because the override is sealed, subclasses
 * cannot swap in a different parameter set.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;


namespace FeatureDali102MC
{
    /// <summary>
    /// Data model containing all of the Dali102MC Parameters for Dali102MC feature
    /// </summary>
    public partial class Dali102MCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Initializes the features dictionary of parameters
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each group has 10 byte-typed settings, then GearGroups as the only ushort, then
            // Scene0 to Scene15 as bytes, so 4 × 27 = 108 entries in total. Matching settings in
            // different groups reuse the same localized label, so only the key tells the groups
            // apart. Every entry passes the same flags and the Engineering privilege cast to
            // ulong. The collection initializer calls Add for each pair, so if two FeatureSet
            // constants held the same string, the Add call would throw ArgumentException. When
            // adding a new setting, add it to all four groups to keep their shape the same.
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.Dali102MC.PowerOnLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_1, Strings.LocalizedText13, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_1, Strings.LocalizedText31, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MinLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_1, Strings.LocalizedText10, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MaxLevel_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_1, Strings.LocalizedText08, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeRate_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_1, Strings.LocalizedText03, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeTime_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_1, Strings.LocalizedText04, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, Strings.LocalizedText01, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, Strings.LocalizedText02, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ShortAddress_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_1, Strings.LocalizedText30, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.OperatingMode_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_1, Strings.LocalizedText12, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.GearGroups_MC_1, new Parameter<ushort>(FeatureSet.Dali102MC.GearGroups_MC_1, Strings.LocalizedText05, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene0_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene0_MC_1, Strings.LocalizedText14, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene1_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene1_MC_1, Strings.LocalizedText15, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene2_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene2_MC_1, Strings.LocalizedText22, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene3_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene3_MC_1, Strings.LocalizedText23, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene4_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene4_MC_1, Strings.LocalizedText24, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene5_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene5_MC_1, Strings.LocalizedText25, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene6_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene6_MC_1, Strings.LocalizedText26, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene7_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene7_MC_1, Strings.LocalizedText27, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene8_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene8_MC_1, Strings.LocalizedText28, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene9_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene9_MC_1, Strings.LocalizedText29, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene10_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene10_MC_1, Strings.LocalizedText16, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene11_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene11_MC_1, Strings.LocalizedText17, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene12_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene12_MC_1, Strings.LocalizedText18, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene13_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene13_MC_1, Strings.LocalizedText19, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene14_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene14_MC_1, Strings.LocalizedText20, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene15_MC_1, new Parameter<byte>(FeatureSet.Dali102MC.Scene15_MC_1, Strings.LocalizedText21, true, (ulong) Privilege.Engineering, true) },

                { FeatureSet.Dali102MC.PowerOnLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_2, Strings.LocalizedText13, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_2, Strings.LocalizedText31, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MinLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_2, Strings.LocalizedText10, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MaxLevel_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_2, Strings.LocalizedText08, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeRate_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_2, Strings.LocalizedText03, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeTime_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_2, Strings.LocalizedText04, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, Strings.LocalizedText01, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, Strings.LocalizedText02, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ShortAddress_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_2, Strings.LocalizedText30, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.OperatingMode_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_2, Strings.LocalizedText12, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.GearGroups_MC_2, new Parameter<ushort>(FeatureSet.Dali102MC.GearGroups_MC_2, Strings.LocalizedText05, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene0_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene0_MC_2, Strings.LocalizedText14, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene1_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene1_MC_2, Strings.LocalizedText15, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene2_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene2_MC_2, Strings.LocalizedText22, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene3_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene3_MC_2, Strings.LocalizedText23, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene4_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene4_MC_2, Strings.LocalizedText24, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene5_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene5_MC_2, Strings.LocalizedText25, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene6_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene6_MC_2, Strings.LocalizedText26, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene7_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene7_MC_2, Strings.LocalizedText27, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene8_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene8_MC_2, Strings.LocalizedText28, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene9_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene9_MC_2, Strings.LocalizedText29, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene10_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene10_MC_2, Strings.LocalizedText16, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene11_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene11_MC_2, Strings.LocalizedText17, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene12_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene12_MC_2, Strings.LocalizedText18, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene13_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene13_MC_2, Strings.LocalizedText19, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene14_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene14_MC_2, Strings.LocalizedText20, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene15_MC_2, new Parameter<byte>(FeatureSet.Dali102MC.Scene15_MC_2, Strings.LocalizedText21, true, (ulong) Privilege.Engineering, true) },

                { FeatureSet.Dali102MC.PowerOnLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_3, Strings.LocalizedText13, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_3, Strings.LocalizedText31, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MinLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_3, Strings.LocalizedText10, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MaxLevel_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_3, Strings.LocalizedText08, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeRate_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_3, Strings.LocalizedText03, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeTime_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_3, Strings.LocalizedText04, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, Strings.LocalizedText01, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, Strings.LocalizedText02, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ShortAddress_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_3, Strings.LocalizedText30, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.OperatingMode_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_3, Strings.LocalizedText12, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.GearGroups_MC_3, new Parameter<ushort>(FeatureSet.Dali102MC.GearGroups_MC_3, Strings.LocalizedText05, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene0_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene0_MC_3, Strings.LocalizedText14, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene1_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene1_MC_3, Strings.LocalizedText15, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene2_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene2_MC_3, Strings.LocalizedText22, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene3_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene3_MC_3, Strings.LocalizedText23, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene4_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene4_MC_3, Strings.LocalizedText24, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene5_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene5_MC_3, Strings.LocalizedText25, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene6_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene6_MC_3, Strings.LocalizedText26, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene7_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene7_MC_3, Strings.LocalizedText27, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene8_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene8_MC_3, Strings.LocalizedText28, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene9_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene9_MC_3, Strings.LocalizedText29, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene10_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene10_MC_3, Strings.LocalizedText16, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene11_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene11_MC_3, Strings.LocalizedText17, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene12_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene12_MC_3, Strings.LocalizedText18, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene13_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene13_MC_3, Strings.LocalizedText19, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene14_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene14_MC_3, Strings.LocalizedText20, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene15_MC_3, new Parameter<byte>(FeatureSet.Dali102MC.Scene15_MC_3, Strings.LocalizedText21, true, (ulong) Privilege.Engineering, true) },

                { FeatureSet.Dali102MC.PowerOnLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.PowerOnLevel_MC_4, Strings.LocalizedText13, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.SystemFailureLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.SystemFailureLevel_MC_4, Strings.LocalizedText31, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MinLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.MinLevel_MC_4, Strings.LocalizedText10, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.MaxLevel_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.MaxLevel_MC_4, Strings.LocalizedText08, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeRate_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.FadeRate_MC_4, Strings.LocalizedText03, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.FadeTime_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.FadeTime_MC_4, Strings.LocalizedText04, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, Strings.LocalizedText01, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, Strings.LocalizedText02, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.ShortAddress_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.ShortAddress_MC_4, Strings.LocalizedText30, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.OperatingMode_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.OperatingMode_MC_4, Strings.LocalizedText12, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.GearGroups_MC_4, new Parameter<ushort>(FeatureSet.Dali102MC.GearGroups_MC_4, Strings.LocalizedText05, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene0_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene0_MC_4, Strings.LocalizedText14, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene1_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene1_MC_4, Strings.LocalizedText15, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene2_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene2_MC_4, Strings.LocalizedText22, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene3_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene3_MC_4, Strings.LocalizedText23, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene4_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene4_MC_4, Strings.LocalizedText24, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene5_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene5_MC_4, Strings.LocalizedText25, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene6_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene6_MC_4, Strings.LocalizedText26, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene7_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene7_MC_4, Strings.LocalizedText27, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene8_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene8_MC_4, Strings.LocalizedText28, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene9_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene9_MC_4, Strings.LocalizedText29, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene10_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene10_MC_4, Strings.LocalizedText16, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene11_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene11_MC_4, Strings.LocalizedText17, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene12_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene12_MC_4, Strings.LocalizedText18, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene13_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene13_MC_4, Strings.LocalizedText19, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene14_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene14_MC_4, Strings.LocalizedText20, true, (ulong) Privilege.Engineering, true) },
                { FeatureSet.Dali102MC.Scene15_MC_4, new Parameter<byte>(FeatureSet.Dali102MC.Scene15_MC_4, Strings.LocalizedText21, true, (ulong) Privilege.Engineering, true) },
            };
        }
    }
}
