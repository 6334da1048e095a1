/// <summary>
/// Lookup of hidden strings (script ids, the resource base name and keys of the energy meter
/// strings). It holds no table: every lookup answers a placeholder naming the lookup and its
/// number.
/// </summary>
internal static class StringTable
{
    internal static string pm(int index)
    {
        return $"StringTable.pm({index})";
    }
}
