using System;

/// <summary>
/// Lookup of hidden numeric constants. It holds no table: every lookup throws, naming the lookup
/// and its number.
/// </summary>
internal static class ConstantTable
{
    internal static int Get(int index)
    {
        throw new NotSupportedException($"ConstantTable.Get({index})");
    }

    internal static int aaw(int index)
    {
        throw new NotSupportedException($"ConstantTable.aaw({index})");
    }

    internal static int GetValue(int index)
    {
        throw new NotSupportedException($"ConstantTable.GetValue({index})");
    }
}
