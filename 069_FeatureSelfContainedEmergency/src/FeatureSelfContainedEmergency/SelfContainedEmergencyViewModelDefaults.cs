using System.Collections.Generic;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Regions the region parameter ranges over, from the first to the last.
    /// </summary>
    public enum Region : byte
    {
        Australia,
        NewZealand
    }

    /// <summary>
    /// Self-test modes, up to Visual, the highest.
    /// </summary>
    public enum SelfTestMode : byte
    {
        Both,
        Visual
    }

    /// <summary>
    /// Battery chemistries, from Nimh to Lfp.
    /// </summary>
    public enum BatteryType : byte
    {
        Nimh,
        Nmc,
        Lfp
    }

    /// <summary>
    /// Battery capacity options; the highest is the Lfp-only one.
    /// </summary>
    public enum BatteryCapacity : byte
    {
        EightAh,
        NineHoursForLfp
    }

    /// <summary>
    /// How the duration test acceptance time is handled for Australia.
    /// </summary>
    public enum EmDurationTestAcceptTimeImplementation
    {
        Writable,
        ReadOnlyDisplay
    }

    /// <summary>
    /// Option tables of the self-contained emergency parameters: the text saved to files for each
    /// device value, and the capacities each battery type allows (each holds key 0).
    /// </summary>
    public static class SelfContainedEmergencyViewModelDefaults
    {
        public enum EmRegionDefaults : byte
        {
            Australia = Region.Australia,
            NewZealand = Region.NewZealand
        }

        public enum EmSelfTestModeDefaults : byte
        {
            Both = SelfTestMode.Both,
            Visual = SelfTestMode.Visual
        }

        public enum EmBatteryTypeImplementation : byte
        {
            Nimh = BatteryType.Nimh,
            Nmc = BatteryType.Nmc,
            Lifepo4 = BatteryType.Lfp
        }

        public enum BatteryCapacityParameterDefaults : byte
        {
            EightAh = BatteryCapacity.EightAh
        }

        public static readonly Dictionary<byte, string> RegionDefaults = new Dictionary<byte, string>
        {
            { (byte)Region.Australia, "Australia" },
            { (byte)Region.NewZealand, "New Zealand" }
        };

        public static readonly Dictionary<byte, string> SelfTestModeDefaults = new Dictionary<byte, string>
        {
            { (byte)SelfTestMode.Both, "Both" },
            { (byte)SelfTestMode.Visual, "Visual" }
        };

        public static readonly Dictionary<byte, string> BatteryTypeDefaults = new Dictionary<byte, string>
        {
            { (byte)BatteryType.Nimh, "NiMH" },
            { (byte)BatteryType.Nmc, "NMC" },
            { (byte)BatteryType.Lfp, "LiFePO4" }
        };

        public static readonly Dictionary<byte, string> BatteryCapacityForNimhDefaults = new Dictionary<byte, string>
        {
            { (byte)BatteryCapacity.EightAh, "8 Ah" }
        };

        public static readonly Dictionary<byte, string> BatteryCapacityForNmcDefaults = new Dictionary<byte, string>
        {
            { (byte)BatteryCapacity.EightAh, "8 Ah" }
        };

        public static readonly Dictionary<byte, string> BatteryCapacityForLfpDefaults = new Dictionary<byte, string>
        {
            { (byte)BatteryCapacity.EightAh, "8 Ah" },
            { (byte)BatteryCapacity.NineHoursForLfp, "9 hours" }
        };
    }
}
