using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
/// </summary>
internal static class NumericConstants
{
    internal static int mx(int n)
    {
        throw new NotSupportedException("NumericConstants.mx(" + n + ")");
    }
}
