using System;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Lookup of hidden numbers (lengths, bin counts and offsets of the LED diagnostics reads). It
    /// holds no table: every lookup throws, naming the lookup and its number.
    /// </summary>
    internal static class RegisterMap
    {
        internal static int rm(int index)
        {
            throw new NotSupportedException($"RegisterMap.rm({index})");
        }
    }
}
