/// <summary>
/// Wraps resource lookups in named properties; each read fetches the string again rather than
/// caching it.
/// </summary>
internal static class ResourceTexts
{
    public static string ResourceText1
    {
        get { return ResourceStrings.GetString(24675); }
    }

    public static string ResourceText2
    {
        get { return ResourceStrings.GetString(24985); }
    }

    public static string ResourceText3
    {
        get { return ResourceStrings.GetString(24970); }
    }

    public static string ResourceText4
    {
        get { return ResourceStrings.GetString(25022); }
    }

    public static string ResourceText5
    {
        get { return ResourceStrings.GetString(25002); }
    }

    public static string ResourceText6
    {
        get { return ResourceStrings.GetString(25041); }
    }

    public static string ResourceText7
    {
        get { return ResourceStrings.GetString(25039); }
    }

    public static string ResourceText8
    {
        get { return ResourceStrings.GetString(25074); }
    }
}
