/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class StringResources
{
    internal static string Lookup(int n)
    {
        return "StringResources.Lookup(" + n + ")";
    }
}
