using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class IndexHelper
{
    internal static int pd(int n)
    {
        throw new NotSupportedException("IndexHelper.pd(" + n + ")");
    }

    internal static int vj(int n)
    {
        throw new NotSupportedException("IndexHelper.vj(" + n + ")");
    }
}
