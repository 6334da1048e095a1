/// <summary>
/// Class defining the parameter names.
/// </summary>
internal static class ParameterKeys2
{
    public static string ScheduleKey => "06ca265f-b806-4636-930c-49afe88d3eaf";

    public static string SecondaryKey => MessageTable.mu(31592);

    public static string TertiaryKey => MessageTable.mu(31578);

    public static string QuaternaryKey => MessageTable.mu(31552);
}
