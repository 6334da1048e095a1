using System;

/// <summary>
/// Lookup of hidden numbers (offsets, lengths and flags of the additional info layouts). It holds
/// no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int qz(int index)
    {
        throw new NotSupportedException($"ConstantTable.qz({index})");
    }
}
