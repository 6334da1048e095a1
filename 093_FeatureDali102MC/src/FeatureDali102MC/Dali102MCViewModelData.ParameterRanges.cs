/*
 * Sets the limits and default values of the per-channel parameters held in this view model's
 * Parameters collection. ApplyParameterRanges makes one ApplyChannelRanges call per channel,
 * passing that channel's parameter ids from FeatureSet.Dali102MC. ApplyChannelRanges looks each id
 * up in this.Parameters and writes Max, Min and Value from ConfigValues.GetValue, mostly through
 * SetByteRange. Parameters must already hold an entry of the matching Parameter type for every id
 * before ApplyParameterRanges runs. Every channel passes the same integer arguments, so all four
 * channels end up with the same ranges.
 */
namespace FeatureDali102MC
{
    using Utility;
    using FeatureGenerics.ViewModel;

    public partial class Dali102MCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Method: Applies the configured maximum, minimum and default values to the parameters of all four channels.
        /// </summary>
        private void ApplyParameterRanges()
        {
            // All arguments share the type string, so a swapped position still
            // compiles and silently gives one setting another's range. Each channel's call must
            // keep the parameter order of ApplyChannelRanges.
            this.ApplyChannelRanges(
                FeatureSet.Dali102MC.PowerOnLevel_MC_1,
                FeatureSet.Dali102MC.SystemFailureLevel_MC_1,
                FeatureSet.Dali102MC.MinLevel_MC_1,
                FeatureSet.Dali102MC.MaxLevel_MC_1,
                FeatureSet.Dali102MC.FadeRate_MC_1,
                FeatureSet.Dali102MC.FadeTime_MC_1,
                FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1,
                FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1,
                FeatureSet.Dali102MC.OperatingMode_MC_1,
                FeatureSet.Dali102MC.ShortAddress_MC_1,
                FeatureSet.Dali102MC.GearGroups_MC_1,
                new[]
                {
                    FeatureSet.Dali102MC.Scene0_MC_1, FeatureSet.Dali102MC.Scene1_MC_1, FeatureSet.Dali102MC.Scene2_MC_1, FeatureSet.Dali102MC.Scene3_MC_1,
                    FeatureSet.Dali102MC.Scene4_MC_1, FeatureSet.Dali102MC.Scene5_MC_1, FeatureSet.Dali102MC.Scene6_MC_1, FeatureSet.Dali102MC.Scene7_MC_1,
                    FeatureSet.Dali102MC.Scene8_MC_1, FeatureSet.Dali102MC.Scene9_MC_1, FeatureSet.Dali102MC.Scene10_MC_1, FeatureSet.Dali102MC.Scene11_MC_1,
                    FeatureSet.Dali102MC.Scene12_MC_1, FeatureSet.Dali102MC.Scene13_MC_1, FeatureSet.Dali102MC.Scene14_MC_1, FeatureSet.Dali102MC.Scene15_MC_1
                });
            // Channel 2 repeats the channel 1 call with the _MC_2 ids, and its sixteen scene ids,
            // Scene0 to Scene15, go in as one array in scene order.
            this.ApplyChannelRanges(
                FeatureSet.Dali102MC.PowerOnLevel_MC_2,
                FeatureSet.Dali102MC.SystemFailureLevel_MC_2,
                FeatureSet.Dali102MC.MinLevel_MC_2,
                FeatureSet.Dali102MC.MaxLevel_MC_2,
                FeatureSet.Dali102MC.FadeRate_MC_2,
                FeatureSet.Dali102MC.FadeTime_MC_2,
                FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2,
                FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2,
                FeatureSet.Dali102MC.OperatingMode_MC_2,
                FeatureSet.Dali102MC.ShortAddress_MC_2,
                FeatureSet.Dali102MC.GearGroups_MC_2,
                new[]
                {
                    FeatureSet.Dali102MC.Scene0_MC_2, FeatureSet.Dali102MC.Scene1_MC_2, FeatureSet.Dali102MC.Scene2_MC_2, FeatureSet.Dali102MC.Scene3_MC_2,
                    FeatureSet.Dali102MC.Scene4_MC_2, FeatureSet.Dali102MC.Scene5_MC_2, FeatureSet.Dali102MC.Scene6_MC_2, FeatureSet.Dali102MC.Scene7_MC_2,
                    FeatureSet.Dali102MC.Scene8_MC_2, FeatureSet.Dali102MC.Scene9_MC_2, FeatureSet.Dali102MC.Scene10_MC_2, FeatureSet.Dali102MC.Scene11_MC_2,
                    FeatureSet.Dali102MC.Scene12_MC_2, FeatureSet.Dali102MC.Scene13_MC_2, FeatureSet.Dali102MC.Scene14_MC_2, FeatureSet.Dali102MC.Scene15_MC_2
                });
            // Channel 3 follows the same pattern with the _MC_3 ids.
            this.ApplyChannelRanges(
                FeatureSet.Dali102MC.PowerOnLevel_MC_3,
                FeatureSet.Dali102MC.SystemFailureLevel_MC_3,
                FeatureSet.Dali102MC.MinLevel_MC_3,
                FeatureSet.Dali102MC.MaxLevel_MC_3,
                FeatureSet.Dali102MC.FadeRate_MC_3,
                FeatureSet.Dali102MC.FadeTime_MC_3,
                FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3,
                FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3,
                FeatureSet.Dali102MC.OperatingMode_MC_3,
                FeatureSet.Dali102MC.ShortAddress_MC_3,
                FeatureSet.Dali102MC.GearGroups_MC_3,
                new[]
                {
                    FeatureSet.Dali102MC.Scene0_MC_3, FeatureSet.Dali102MC.Scene1_MC_3, FeatureSet.Dali102MC.Scene2_MC_3, FeatureSet.Dali102MC.Scene3_MC_3,
                    FeatureSet.Dali102MC.Scene4_MC_3, FeatureSet.Dali102MC.Scene5_MC_3, FeatureSet.Dali102MC.Scene6_MC_3, FeatureSet.Dali102MC.Scene7_MC_3,
                    FeatureSet.Dali102MC.Scene8_MC_3, FeatureSet.Dali102MC.Scene9_MC_3, FeatureSet.Dali102MC.Scene10_MC_3, FeatureSet.Dali102MC.Scene11_MC_3,
                    FeatureSet.Dali102MC.Scene12_MC_3, FeatureSet.Dali102MC.Scene13_MC_3, FeatureSet.Dali102MC.Scene14_MC_3, FeatureSet.Dali102MC.Scene15_MC_3
                });
            // Channel 4 is the last call, and only the ids differ between the four calls.
            this.ApplyChannelRanges(
                FeatureSet.Dali102MC.PowerOnLevel_MC_4,
                FeatureSet.Dali102MC.SystemFailureLevel_MC_4,
                FeatureSet.Dali102MC.MinLevel_MC_4,
                FeatureSet.Dali102MC.MaxLevel_MC_4,
                FeatureSet.Dali102MC.FadeRate_MC_4,
                FeatureSet.Dali102MC.FadeTime_MC_4,
                FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4,
                FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4,
                FeatureSet.Dali102MC.OperatingMode_MC_4,
                FeatureSet.Dali102MC.ShortAddress_MC_4,
                FeatureSet.Dali102MC.GearGroups_MC_4,
                new[]
                {
                    FeatureSet.Dali102MC.Scene0_MC_4, FeatureSet.Dali102MC.Scene1_MC_4, FeatureSet.Dali102MC.Scene2_MC_4, FeatureSet.Dali102MC.Scene3_MC_4,
                    FeatureSet.Dali102MC.Scene4_MC_4, FeatureSet.Dali102MC.Scene5_MC_4, FeatureSet.Dali102MC.Scene6_MC_4, FeatureSet.Dali102MC.Scene7_MC_4,
                    FeatureSet.Dali102MC.Scene8_MC_4, FeatureSet.Dali102MC.Scene9_MC_4, FeatureSet.Dali102MC.Scene10_MC_4, FeatureSet.Dali102MC.Scene11_MC_4,
                    FeatureSet.Dali102MC.Scene12_MC_4, FeatureSet.Dali102MC.Scene13_MC_4, FeatureSet.Dali102MC.Scene14_MC_4, FeatureSet.Dali102MC.Scene15_MC_4
                });
        }

        /// <summary>
        /// Method: Applies the maximum, minimum and default values to the parameters of one channel, in the order the device expects them.
        /// </summary>
        private void ApplyChannelRanges(
            string powerOnLevel,
            string systemFailureLevel,
            string minLevel,
            string maxLevel,
            string fadeRate,
            string fadeTime,
            string extendedFadeTimeBase,
            string extendedFadeTimeMultiplier,
            string operatingMode,
            string shortAddress,
            string gearGroups,
            string[] scenes)
        {
            // Power-on and system-failure levels share the arguments 30 for Max, 1 for Min and 37
            // for the default. Each is passed through ConfigValues.GetValue rather than stored as
            // is.
            this.SetByteRange(powerOnLevel, 30, 1, 37);
            this.SetByteRange(systemFailureLevel, 30, 1, 37);

            // The minimum level gets only a lower bound and a default, both from GetValue(1), and
            // its Max is left as it was. The cast throws InvalidCastException if the entry is not
            // a Parameter<byte>.
            Parameter<byte> minLevelParameter = (Parameter<byte>)this.Parameters[minLevel];
            minLevelParameter.Min = (byte)ConfigValues.GetValue(1);
            minLevelParameter.Value = (byte)ConfigValues.GetValue(1);

            // This mirrors the minimum level: only Max and the default change, and both are read
            // with the same argument 37.
            Parameter<byte> maxLevelParameter = (Parameter<byte>)this.Parameters[maxLevel];
            maxLevelParameter.Max = (byte)ConfigValues.GetValue(37);
            maxLevelParameter.Value = (byte)ConfigValues.GetValue(37);

            // Fade rate is the only parameter here whose Min comes from argument 0, with 17 for
            // Max and 9 for the default.
            this.SetByteRange(fadeRate, 17, 0, 9);
            // Fade time and the extended fade time base read Min and the default with the same
            // argument 1.
            this.SetByteRange(fadeTime, 17, 1, 1);
            this.SetByteRange(extendedFadeTimeBase, 17, 1, 1);
            // The extended fade time multiplier is the only one given argument 3 for its Max.
            this.SetByteRange(extendedFadeTimeMultiplier, 3, 1, 1);
            // The operating mode takes its default from argument 31, while short address uses 30
            // for both Max and default.
            this.SetByteRange(operatingMode, 30, 1, 31);
            this.SetByteRange(shortAddress, 30, 1, 30);

            // Gear groups is the only ushort parameter, so it cannot go through SetByteRange,
            // which casts to Parameter<byte>. Arguments 36, 1 and 1 give its Max, Min and default,
            // written in the same Max, Min, Value order as SetByteRange.
            Parameter<ushort> gearGroupsParameter = (Parameter<ushort>)this.Parameters[gearGroups];
            gearGroupsParameter.Max = (ushort)ConfigValues.GetValue(36);
            gearGroupsParameter.Min = (ushort)ConfigValues.GetValue(1);
            gearGroupsParameter.Value = (ushort)ConfigValues.GetValue(1);

            // Each scene id gets the same arguments 30, 1 and 30. An empty array leaves every
            // scene untouched, and a duplicated id is simply set twice.
            foreach (string scene in scenes)
            {
                this.SetByteRange(scene, 30, 1, 30);
            }
        }

        /// <summary>
        /// Method: Sets maximum, minimum and default value of a byte parameter from the configured values.
        /// </summary>
        private void SetByteRange(string parameterId, int max, int min, int value)
        {
            // The integers are arguments to ConfigValues.GetValue, not the limits themselves, and
            // whatever it returns is cast to byte. The lookup and the cast happen before any
            // property is written, so a wrong id or type fails before the parameter is changed.
            Parameter<byte> parameter = (Parameter<byte>)this.Parameters[parameterId];
            // Max is written first, then Min, then Value, and every caller that sets all three
            // relies on this one order.
            parameter.Max = (byte)ConfigValues.GetValue(max);
            parameter.Min = (byte)ConfigValues.GetValue(min);
            parameter.Value = (byte)ConfigValues.GetValue(value);
        }
    }
}
