/// <summary>
/// Lookup of hidden strings (the script id, the resource base name and keys of the FCC/RED
/// strings). It holds no table: every lookup answers a placeholder naming the lookup and its
/// number.
/// </summary>
internal static class ResourceStrings
{
    internal static string GetString(int index)
    {
        return $"ResourceStrings.GetString({index})";
    }
}
