namespace FeatureDeviceInfo
{
    /// <summary>
    /// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
    /// </summary>
    internal static class bs
    {
        internal static string nf(int n)
        {
            return "bs.nf(" + n + ")";
        }
    }
}
