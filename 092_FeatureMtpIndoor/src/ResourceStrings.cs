/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class ResourceStrings
{
    internal static string LookupString(int n)
    {
        return "ResourceStrings.LookupString(" + n + ")";
    }
}
