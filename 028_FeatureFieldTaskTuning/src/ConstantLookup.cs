using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, address and length of the tuning value). It holds no
/// table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantLookup
{
    internal static int ky(int index)
    {
        throw new NotSupportedException($"ConstantLookup.ky({index})");
    }
}
