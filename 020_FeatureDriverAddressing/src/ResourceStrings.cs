/// <summary>
/// Lookup of hidden strings (value names and ranges in the driver addressing messages). It holds
/// no table: every lookup answers a placeholder naming the lookup and its number.
/// </summary>
internal static class ResourceStrings
{
    internal static string GetString(int index)
    {
        return $"ResourceStrings.GetString({index})";
    }
}
