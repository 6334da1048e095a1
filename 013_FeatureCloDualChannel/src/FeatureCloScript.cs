using System;

/// <summary>
/// Sizes of the CLO schedule in the dual channel memory bank.
/// </summary>
internal static class FeatureCloScript
{
    /// <summary>
    /// Bytes of one schedule step: its time and its dim level.
    /// </summary>
    internal const int TIMEXDIM_ARRAY_SIZE = 2;

    /// <summary>
    /// Steps stored per channel; the number stands nowhere in the tree, so reading it ends the job.
    /// </summary>
    internal static int NUMBER_SUB_CHANNELS => throw new NotSupportedException("FeatureCloScript.NUMBER_SUB_CHANNELS");
}
