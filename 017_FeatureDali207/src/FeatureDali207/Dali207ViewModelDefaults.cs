/*
 * Supplies two lookup tables that map integer codes to the feature's description strings. Each
 * getter builds a new Dictionary on every access. Callers therefore receive their own instance,
 * which they can change without affecting later reads, but the table is rebuilt on each call.
 * DefaultConfigurations holds 28 entries keyed 0 through 27 in a fixed sequence.
 * DimmingCurveConfigurations holds two entries.
 */
using System.Collections.Generic;
using FeatureGenerics;

namespace FeatureDali207
{
    public static class Dali207ViewModelDefaults
    {
        /// <summary>
        /// Keys run 0 to 27 with no gaps. Because Add throws ArgumentException on a duplicate key,
        /// a repeated number would fail on the first access of this property, not at startup.
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            get
            {
                Dictionary<int, string> configurations = new Dictionary<int, string>();
                configurations.Add(0, Synetix.Dali207.Feature.EmergencyTest.Desc);
                configurations.Add(1, Synetix.Dali207.Feature.ControlGear.Desc);
                configurations.Add(2, Synetix.Dali207.Feature.SwitchStatus.Desc);
                configurations.Add(3, Synetix.Dali207.Feature.StatusDescription.Desc);
                configurations.Add(4, Synetix.Dali207.Feature.ResetDisable.Desc);
                configurations.Add(5, Synetix.Dali207.Feature.ActualLevel.Desc);
                configurations.Add(6, Synetix.Dali207.Feature.DapcSequence.Desc);
                configurations.Add(7, Synetix.Dali207.Feature.DimmingLevelUp.Desc);
                configurations.Add(8, Synetix.Dali207.Feature.DimmingLevelDownOn.Desc);
                configurations.Add(9, Synetix.Dali207.Feature.FailureStatus.Desc);
                configurations.Add(10, Synetix.Dali207.Feature.MaximumLevelOn.Desc);
                configurations.Add(11, Synetix.Dali207.Feature.MinimumLevelOn.Desc);
                configurations.Add(12, Synetix.Dali207.Feature.SystemFailureLevel.Desc);
                configurations.Add(13, Synetix.Dali207.Feature.SystemPowerOnLevel.Desc);
                configurations.Add(14, Synetix.Dali207.Feature.InputDeviceType.Desc);
                configurations.Add(15, Synetix.Dali207.Feature.Instance.Desc);
                configurations.Add(16, Synetix.Dali207.Feature.InputDeviceDescription.Desc);


                // Numbering continues at 17 after the blank lines, so the keys stay contiguous.
                configurations.Add(17, Synetix.Dali207.Feature.PrimaryValue.Desc);
                configurations.Add(18, Synetix.Dali207.Feature.SecondaryValue.Desc);
                configurations.Add(19, Synetix.Dali207.Feature.MaxInstances.Desc);
                configurations.Add(20, Synetix.Dali207.Feature.LightSource1Type.Desc);
                configurations.Add(21, Synetix.Dali207.Feature.LightSource1Lifetime.Desc);
                configurations.Add(22, Synetix.Dali207.Feature.LightSource2Type.Desc);
                configurations.Add(23, Synetix.Dali207.Feature.LightSource2Lifetime.Desc);
                configurations.Add(24, Synetix.Dali207.Feature.LightSource3Type.Desc);
                configurations.Add(25, Synetix.Dali207.Feature.LightSource3Lifetime.Desc);
                configurations.Add(26, Synetix.Dali207.Feature.LightSource4Type.Desc);
                configurations.Add(27, Synetix.Dali207.Feature.LightSource4Lifetime.Desc);

                return configurations;
            }
        }

        /// <summary>
        /// Only codes 0 (standard) and 1 (linear) are mapped. Looking up any other code, such as 2,
        /// with the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, string> DimmingCurveConfigurations
        {
            get
            {
                Dictionary<int, string> configurations = new Dictionary<int, string>();
                configurations.Add(0, Synetix.Dali207.Feature.DimmingCurveStandard.Desc);
                configurations.Add(1, Synetix.Dali207.Feature.DimmingCurveLinear.Desc);

                return configurations;
            }
        }
    }
}
