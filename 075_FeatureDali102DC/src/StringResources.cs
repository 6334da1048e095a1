/// <summary>
/// Lookup of the part's hidden strings. It holds no table: each string asked for is a placeholder
/// naming the lookup and number.
/// </summary>
internal static class StringResources
{
    internal static string GetResourceString(int n)
    {
        return "StringResources.GetResourceString(" + n + ")";
    }
}
