namespace FeatureDiagnostics
{
    /// <summary>
    /// Lookup of hidden strings (the resource base name and keys of <see cref="Strings"/>). It
    /// holds no table: every lookup answers a placeholder naming the lookup and its number.
    /// </summary>
    internal static class LocalizedStrings
    {
        internal static string rj(int index)
        {
            return $"LocalizedStrings.rj({index})";
        }
    }
}
