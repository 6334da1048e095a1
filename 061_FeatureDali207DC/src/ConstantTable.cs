using System;

/// <summary>
/// Lookup of hidden numbers (flags, limits, defaults and byte positions of the DALI 207 settings).
/// It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int lc(int index)
    {
        throw new NotSupportedException($"ConstantTable.lc({index})");
    }
}
