using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class IntLookup
{
    internal static int lm(int n)
    {
        throw new NotSupportedException("IntLookup.lm(" + n + ")");
    }
}
