/// <summary>
/// Lookup of hidden strings. It holds no table: every lookup answers a placeholder naming the
/// lookup and its number.
/// </summary>
internal static class StringVault
{
    internal static string LookupString(int index)
    {
        return $"StringVault.LookupString({index})";
    }
}
