using FeatureDiagnostics;

/// <summary>
/// This class creates the appropriate bin ranges strategy object depending on the bin set number passed in
/// </summary>
internal static class BinRangesStrategyFactory
{
	/// <summary>
	/// Gets the appropriate bin ranges strategy object based on the diagnostics script version used and the set
	/// that is passed in.
	/// </summary>
	/// <param name="binSet">The bin set.</param>
	/// <param name="isDiagnosticsLedScriptV1">Whether the LED diagnostics script version 1 is used.</param>
	public static IDiagnosticsBinRangesStrategy CreateBinRangesStrategy(int? binSet = 0, bool isDiagnosticsLedScriptV1 = false)
	{
        // Bin sets 2 and 3 take precedence over the V1 LED script; a V1 script with set 1, null or
        // any other number gets the V1 strategy. Without V1, null and unknown set numbers fall
        // through to the fallback strategy.
        if (isDiagnosticsLedScriptV1 && binSet != 2 && binSet != 3)
            return new DiagnosticsBinRangesStrategyLedScriptV1();
        else if (binSet == 1)
            return new LegacyBinRangesStrategy();
        else if (binSet == 2)
            return new StandardBinRangesStrategy();
        else if (binSet == 3)
            return new ExtendedBinRangesStrategy();
        else
            return new FallbackBinRangesStrategy();
    }
}
