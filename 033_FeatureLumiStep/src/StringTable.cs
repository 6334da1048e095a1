/// <summary>
/// Lookup of hidden strings (the ranges named in the LumiStep script messages). It holds no
/// table: every lookup answers a placeholder naming the lookup and its number.
/// </summary>
internal static class StringTable
{
    internal static string ok(int index)
    {
        return $"StringTable.ok({index})";
    }
}
