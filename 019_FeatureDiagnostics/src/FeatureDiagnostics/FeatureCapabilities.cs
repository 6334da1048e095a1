using System;

namespace FeatureDiagnostics
{
    /// <summary>
    /// What can be done with a feature parameter.
    /// </summary>
    [Flags]
    internal enum FeatureCapabilities : ulong
    {
        Getable = 1,
        Setable = 2,
        Enableable = 4
    }
}
