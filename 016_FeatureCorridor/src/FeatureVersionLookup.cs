using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
/// </summary>
internal static class FeatureVersionLookup
{
    internal static int oa(int n)
    {
        throw new NotSupportedException("FeatureVersionLookup.oa(" + n + ")");
    }
}
