using System;

/// <summary>
/// The fixed date and offsets the schedules are placed on. No file of the program holds their
/// values, so reading one throws, naming it.
/// </summary>
internal static partial class ScheduleRules
{
    private static int StartYear => throw new NotSupportedException("ScheduleRules.StartYear");

    private static int StartMonth => throw new NotSupportedException("ScheduleRules.StartMonth");

    private static int StartDay => throw new NotSupportedException("ScheduleRules.StartDay");

    private static int StartMinute => throw new NotSupportedException("ScheduleRules.StartMinute");

    private static int StartSecond => throw new NotSupportedException("ScheduleRules.StartSecond");

    private static int SceneToValidate => throw new NotSupportedException("ScheduleRules.SceneToValidate");

    private static int HourOffsetFromEndOfDay => throw new NotSupportedException("ScheduleRules.HourOffsetFromEndOfDay");

    private static int HourForTimeBased => throw new NotSupportedException("ScheduleRules.HourForTimeBased");
}
