using System;

/// <summary>
/// The fixed date and offsets the schedules are placed on, as the single-channel rules in
/// 023's DynadimmerScheduleRules hold them. No file holds SceneToValidate, so reading it throws.
/// </summary>
internal static partial class ScheduleRules
{
    private static int StartYear => 2020;

    private static int StartMonth => 1;

    private static int StartDay => 1;

    private static int StartMinute => 0;

    private static int StartSecond => 0;

    private static int SceneToValidate => throw new NotSupportedException("ScheduleRules.SceneToValidate");

    private static int HourOffsetFromEndOfDay => 1;

    private static int HourForTimeBased => 2;
}
