using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class ConstantProvider
{
    internal static int ni(int n)
    {
        throw new NotSupportedException("ConstantProvider.ni(" + n + ")");
    }

    internal static double vi(int n)
    {
        throw new NotSupportedException("ConstantProvider.vi(" + n + ")");
    }

    internal static int GetInt32(int n)
    {
        throw new NotSupportedException("ConstantProvider.GetInt32(" + n + ")");
    }
}
