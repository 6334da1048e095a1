/// <summary>
/// Lookup of hidden strings (the expert order prefix and the regular order format). It holds no
/// table: every lookup answers a placeholder naming the lookup and its number.
/// </summary>
internal static class StringResources
{
    internal static string GetString(int index)
    {
        return $"StringResources.GetString({index})";
    }
}
