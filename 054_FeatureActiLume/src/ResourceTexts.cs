/// <summary>
/// Exposes fixed resource keys as named properties, so callers write ResourceTexts.HoldTimer
/// instead of a raw number; each getter calls ResourceStrings.GetString on every read, with no
/// caching here, so a read always gets whatever the lookup returns at that moment.
/// </summary>
internal static class ResourceTexts
{
    public static string HoldTimer
    {
        get { return ResourceStrings.GetString(24675); }
    }

    public static string ProlongTimer
    {
        get { return ResourceStrings.GetString(24985); }
    }

    public static string ProlongTimeInfinite
    {
        get { return ResourceStrings.GetString(24970); }
    }

    public static string LightStatus
    {
        get { return ResourceStrings.GetString(25022); }
    }

    public static string ProlongTimeBackgroundLevel
    {
        get { return ResourceStrings.GetString(25002); }
    }

    public static string GroupData
    {
        get { return ResourceStrings.GetString(25041); }
    }

    public static string CalibratedSetpoint
    {
        get { return ResourceStrings.GetString(25039); }
    }

    public static string RetentionTime
    {
        get { return ResourceStrings.GetString(25074); }
    }
}
