using System;

namespace FeatureLampSelection
{
    /// <summary>
    /// Lookup of hidden numbers (lamp id limits, memory banks, offsets and lengths of the lamp
    /// selection). It holds no table: every lookup throws, naming the lookup and its number.
    /// </summary>
    internal static class ConstantTable
    {
        internal static int my(int index)
        {
            throw new NotSupportedException($"ConstantTable.my({index})");
        }
    }
}
