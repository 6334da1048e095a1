/*
 * Defines the fixed parameter keys for the dual-channel dimmer, and each property returns a string
 * identical to its own name.
 */
namespace FeatureDynadimmerDualChannel;

/// <summary>
/// Each key is an expression-bodied getter, so every read yields the same literal, and renaming a
/// property leaves its key string unchanged.
/// </summary>
public static class DynadimmerDualChannelParameters
{
    public static string ScheduleTime => "ScheduleTime";

    public static string ScheduleLevel => "ScheduleLevel";

    public static string ScheduleFade => "ScheduleFade";

    public static string TimeBased => "TimeBased";

    public static string MinDimLevel => "MinDimLevel";

    public static string MidnightOffset => "MidnightOffset";

    public static string ChannelOneSchedule => "ChannelOneSchedule";

    public static string ChannelTwoSchedule => "ChannelTwoSchedule";

    public static string Override => "Override";

    public static string ChannelOneScene => "ChannelOneScene";

    public static string ChannelTwoScene => "ChannelTwoScene";
}
