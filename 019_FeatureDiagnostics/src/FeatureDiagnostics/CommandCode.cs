using System;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Lookup of a hidden number (the length of the fault code history read). It holds no table:
    /// the lookup throws, naming itself.
    /// </summary>
    internal static class CommandCode
    {
        internal static int ReadDoubleArray => throw new NotSupportedException("CommandCode.ReadDoubleArray");
    }
}
