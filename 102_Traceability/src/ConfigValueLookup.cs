using System;

/// <summary>
/// Lookup of hidden numbers (the traceability activity's steps, exit code and message). It holds
/// no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConfigValueLookup
{
    internal static int lx(int index)
    {
        throw new NotSupportedException($"ConfigValueLookup.lx({index})");
    }
}
