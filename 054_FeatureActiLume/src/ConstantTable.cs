using System;

/// <summary>
/// Lookup of hidden numbers (limits, defaults, versions, addresses and commands of the ActiLume
/// settings). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int arr(int index)
    {
        throw new NotSupportedException($"ConstantTable.arr({index})");
    }

    internal static int GetValue(int index)
    {
        throw new NotSupportedException($"ConstantTable.GetValue({index})");
    }
}
