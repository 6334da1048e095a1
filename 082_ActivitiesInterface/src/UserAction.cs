namespace ActivitiesInterface
{
    /// <summary>
    /// The user's choice when a step waits for interaction.
    /// </summary>
    public enum UserAction
    {
        UnknownOrNotInteractive,
        Skip,
        Retry,
        Cancel,
        CancelCurrentStep = Cancel,
        CancelActivity = Cancel,
        ACTION_Cancel = Cancel
    }
}
