using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class ConstantResolver
{
    internal static int qd(int n)
    {
        throw new NotSupportedException("ConstantResolver.qd(" + n + ")");
    }

    internal static int Resolve(int n)
    {
        throw new NotSupportedException("ConstantResolver.Resolve(" + n + ")");
    }

    internal static double wy(int n)
    {
        throw new NotSupportedException("ConstantResolver.wy(" + n + ")");
    }
}
