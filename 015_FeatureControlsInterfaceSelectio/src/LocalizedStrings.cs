namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
    /// </summary>
    internal static class LocalizedStrings
    {
        internal static string pn(int n)
        {
            return "LocalizedStrings.pn(" + n + ")";
        }
    }

    /// <summary>
    /// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
    /// </summary>
    internal static class IndexCodes
    {
        internal static int pq(int n)
        {
            throw new System.NotSupportedException("IndexCodes.pq(" + n + ")");
        }
    }
}
