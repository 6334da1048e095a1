using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class BankConstants
{
    internal static int kp(int n)
    {
        throw new NotSupportedException("BankConstants.kp(" + n + ")");
    }
}
