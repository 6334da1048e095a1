/// <summary>
/// Supplies the parameter dictionary keys, looking each one up in a message table on every read.
/// </summary>
internal static class ParameterKeys
{
    public static string MaximumWorkingHoursKey
    {
        get { return MessageTable.mu(31105); }
    }

    public static string InitialPowerLevelKey
    {
        get { return MessageTable.mu(30845); }
    }
}
