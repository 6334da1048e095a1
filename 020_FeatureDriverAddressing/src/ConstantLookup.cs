using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, offsets and value limits of driver addressing). It
/// holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConstantLookup
{
    internal static int me(int index)
    {
        throw new NotSupportedException($"ConstantLookup.me({index})");
    }

    internal static int GetValue(int index)
    {
        throw new NotSupportedException($"ConstantLookup.GetValue({index})");
    }
}
