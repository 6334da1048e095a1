using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, addresses, lengths, commands and payload values of the
/// burn-in settings). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int mo(int index)
    {
        throw new NotSupportedException($"ConstantTable.mo({index})");
    }
}
