/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class ResourceStringStore
{
    internal static string LookupString(int n)
    {
        return "ResourceStringStore.LookupString(" + n + ")";
    }
}
