using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, offsets, lengths, ranges and scale factors of the
/// energy meter). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantLookup
{
    internal static int Get(int index)
    {
        throw new NotSupportedException($"ConstantLookup.Get({index})");
    }

    internal static int pp(int index)
    {
        throw new NotSupportedException($"ConstantLookup.pp({index})");
    }

    internal static int wm(int index)
    {
        throw new NotSupportedException($"ConstantLookup.wm({index})");
    }

    internal static float wn(int index)
    {
        throw new NotSupportedException($"ConstantLookup.wn({index})");
    }
}
