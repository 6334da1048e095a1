using System;
using System.Globalization;

/// <summary>
/// Formats the moment of export as a luminaire date of manufacture: the year's last two digits
/// and the week of the year, two digits each (YYWW), e.g. 2415 for week 15 of 2024.
/// </summary>
internal static class TimestampFormatter
{
    internal static string FormatNow()
    {
        DateTime now = DateTime.Now;
        int week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        return string.Format(CultureInfo.InvariantCulture, "{0:00}{1:00}", now.Year % 100, week);
    }
}
