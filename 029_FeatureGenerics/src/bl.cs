namespace FeatureGenerics
{
    /// <summary>
    /// Lookup of hidden strings (resource base names and keys). It holds no table: every lookup
    /// answers a placeholder naming the lookup and its number.
    /// </summary>
    internal static class bl
    {
        internal static string mz(int index)
        {
            return $"bl.mz({index})";
        }
    }
}
