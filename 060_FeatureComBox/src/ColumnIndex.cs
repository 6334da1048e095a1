using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, addresses, lengths, slots and limits of the ComBox
/// settings). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ColumnIndex
{
    internal static int mq(int index)
    {
        throw new NotSupportedException($"ColumnIndex.mq({index})");
    }
}
