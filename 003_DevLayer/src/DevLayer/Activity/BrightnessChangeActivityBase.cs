namespace DevLayer.Activity
{
    /// <summary>
    /// The batch progress of the brightness-change workflows.
    /// </summary>
    internal static class BrightnessChangeActivityBase
    {
        /// <summary>
        /// Progress one finalized device adds to the batch, counted as
        /// <see cref="BasicReadFinalizeNfcCommunicationActivity"/> counts it.
        /// </summary>
        internal const uint PROGRESS_IN_PERCENT = 1;
    }
}
