using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, offsets, lengths, masks and limits of the EOL feature).
/// It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class IntegerLookup
{
    internal static int lt(int index)
    {
        throw new NotSupportedException($"IntegerLookup.lt({index})");
    }
}
