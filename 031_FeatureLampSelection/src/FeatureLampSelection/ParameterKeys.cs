namespace FeatureLampSelection
{
    /// <summary>
    /// Lookup of hidden strings (generic lamp type names and table columns). It holds no table:
    /// every lookup answers a placeholder naming the lookup and its number.
    /// </summary>
    internal static class ParameterKeys
    {
        internal static string mv(int index)
        {
            return $"ParameterKeys.mv({index})";
        }
    }
}
