using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class ConstantTable
{
    internal static int mn(int n)
    {
        throw new NotSupportedException("ConstantTable.mn(" + n + ")");
    }
}
