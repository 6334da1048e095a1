namespace FeatureDiagnostics
{
    /// <summary>
    /// The memory banks of the LED diagnostics subsets.
    /// </summary>
    internal enum MemoryBank : ushort
    {
        mbDiagnostics = 10240
    }

    /// <summary>
    /// Start addresses of the histograms in the LED diagnostics memory bank (subset 3), the same
    /// as the address constants of DiagnosticsLedSubset3ScriptV1.
    /// </summary>
    internal enum MemoryBankDiagnosticsLed : byte
    {
        startupDriverTempLampStatus = 4,
        steadyStateModuleTempLampStatus = 28,
        steadyStateDriverTempLampStatus = 40,
        histLedCurrentLampStatus = 52,
        histLedVoltageLampStatus = 76,
        histMainsVoltageLampStatus = 92
    }
}
