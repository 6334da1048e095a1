using System;

/// <summary>
/// Lookup of hidden numbers (the mask, limits and defaults of the DALI 202 settings). It holds no
/// table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantProvider
{
    internal static int le(int index)
    {
        throw new NotSupportedException($"ConstantProvider.le({index})");
    }
}
