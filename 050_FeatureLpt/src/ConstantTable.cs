using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, address, lengths and byte positions of the LPT values).
/// It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int ll(int index)
    {
        throw new NotSupportedException($"ConstantTable.ll({index})");
    }
}
