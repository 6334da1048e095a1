using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, offsets, lengths and the parameter mask of FCC/RED). It
/// holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class IndexResolver
{
    internal static int md(int index)
    {
        throw new NotSupportedException($"IndexResolver.md({index})");
    }
}
