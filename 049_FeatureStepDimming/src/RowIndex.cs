using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, addresses, lengths and flag values of the step dimming
/// settings). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class RowIndex
{
    internal static int lq(int index)
    {
        throw new NotSupportedException($"RowIndex.lq({index})");
    }
}
