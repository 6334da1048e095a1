using System;

// The numbers below are used by the part and defined nowhere in the tree; their values are
// unknown, so reaching one ends the job.
namespace FeatureActiLume
{
    /// <summary>
    /// Parameter mask of the general settings.
    /// </summary>
    public static class Constants
    {
        public static int MaximumIndependentDevices => throw new NotSupportedException("Constants.MaximumIndependentDevices");
    }

    /// <summary>
    /// Parameter mask of the read-only wired mode settings.
    /// </summary>
    public static class ReadOnlyFlags
    {
        public static ulong NoIdAndNotWritable => throw new NotSupportedException("ReadOnlyFlags.NoIdAndNotWritable");

        public static ulong ViewMandatory => throw new NotSupportedException("ReadOnlyFlags.ViewMandatory");
    }

    /// <summary>
    /// Number of wired scene groups without the feature extension.
    /// </summary>
    public static class FeatureActiLumeDefaults
    {
        public static int NumberOfGroupsNoFeatureExtension => throw new NotSupportedException("FeatureActiLumeDefaults.NumberOfGroupsNoFeatureExtension");
    }
}

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Scene memory bank and group limits.
    /// </summary>
    internal static class FeatureConstants
    {
        internal static ushort SceneMB => throw new NotSupportedException("FeatureConstants.SceneMB");
        internal static int MaxGroups => throw new NotSupportedException("FeatureConstants.MaxGroups");
        internal static int MaxLightDimLevel => throw new NotSupportedException("FeatureConstants.MaxLightDimLevel");
        internal static int MaskByteDimLevel => throw new NotSupportedException("FeatureConstants.MaskByteDimLevel");
        internal static int PeertoPeerControlOffset => throw new NotSupportedException("FeatureConstants.PeertoPeerControlOffset");
        internal static int PeertoPeerSysParamsOffset => throw new NotSupportedException("FeatureConstants.PeertoPeerSysParamsOffset");
    }
}

/// <summary>
/// Prolong timer values the mode validator compares with.
/// </summary>
internal static class ActiLumeTimerProlongValue
{
    internal static int ProlongValue120Min => throw new NotSupportedException("ActiLumeTimerProlongValue.ProlongValue120Min");
    internal static int ProlongValue15Min => throw new NotSupportedException("ActiLumeTimerProlongValue.ProlongValue15Min");
}

/// <summary>
/// Night mode prolong values the wired general validator compares with.
/// </summary>
internal static class ActiLumeWiredTimerNightModeProlong
{
    internal static int NightModeProlong120Min => throw new NotSupportedException("ActiLumeWiredTimerNightModeProlong.NightModeProlong120Min");
    internal static int NightModeProlong15Min => throw new NotSupportedException("ActiLumeWiredTimerNightModeProlong.NightModeProlong15Min");
}

/// <summary>
/// Recognises the device families by their llc code.
/// </summary>
internal class CodeMatcher
{
    private static string KeyA => throw new NotSupportedException("CodeMatcher.KeyA");
    private static string KeyB => throw new NotSupportedException("CodeMatcher.KeyB");
    private static string KeyC => throw new NotSupportedException("CodeMatcher.KeyC");

    protected static bool IsRecognizedKeyA(string llc) => llc == KeyA;

    protected static bool IsRecognizedKeyB(string llc) => llc == KeyB;

    protected static bool IsRecognizedKeyC(string llc) => llc == KeyC;
}
