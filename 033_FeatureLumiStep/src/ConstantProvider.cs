using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, offsets, lengths and limits of the LumiStep scripts).
/// It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantProvider
{
    internal static int oo(int index)
    {
        throw new NotSupportedException($"ConstantProvider.oo({index})");
    }
}
