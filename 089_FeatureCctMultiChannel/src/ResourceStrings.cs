/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class ResourceStrings
{
    internal static string GetString(int n)
    {
        return "ResourceStrings.GetString(" + n + ")";
    }
}
