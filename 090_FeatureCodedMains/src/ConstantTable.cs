using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class ConstantTable
{
    internal static int nd(int n)
    {
        throw new NotSupportedException("ConstantTable.nd(" + n + ")");
    }
}
