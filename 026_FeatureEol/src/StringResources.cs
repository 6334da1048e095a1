/// <summary>
/// Lookup of hidden strings (script ids and message parts of the EOL feature). It holds no table:
/// every lookup answers a placeholder naming the lookup and its number.
/// </summary>
internal static class StringResources
{
    internal static string LookupString(int index)
    {
        return $"StringResources.LookupString({index})";
    }
}
