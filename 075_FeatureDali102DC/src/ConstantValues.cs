using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class ConstantValues
{
    internal static int nf(int n)
    {
        throw new NotSupportedException("ConstantValues.nf(" + n + ")");
    }

    internal static int GetInt32(int n)
    {
        throw new NotSupportedException("ConstantValues.GetInt32(" + n + ")");
    }
}
