namespace Utility
{
    using System;

    /// <summary>
    /// Lookup of hidden numeric constants. It holds no table: every lookup throws, naming the
    /// lookup and its number.
    /// </summary>
    internal static class ConstantPool
    {
        internal static int GetInt(int index)
        {
            throw new NotSupportedException($"ConstantPool.GetInt({index})");
        }

        internal static double GetDouble(int index)
        {
            throw new NotSupportedException($"ConstantPool.GetDouble({index})");
        }
    }
}
