using System;

/// <summary>
/// Placeholders shown for a GTIN or identification number that was not given. Their texts are
/// defined nowhere in the tree, so reaching one ends the job.
/// </summary>
internal static class FeatureOemTraceabilityConstants
{
    internal static string Default => throw new NotSupportedException("FeatureOemTraceabilityConstants.Default");

    internal static string PlainTextPlaceholder => throw new NotSupportedException("FeatureOemTraceabilityConstants.PlainTextPlaceholder");
}
