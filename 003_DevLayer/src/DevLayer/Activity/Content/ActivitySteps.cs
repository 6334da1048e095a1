namespace DevLayer.Activity.Content
{
    /// <summary>
    /// Steps of <see cref="IdentifyDeviceActivity"/>, stored by name as the current step.
    /// </summary>
    public enum IdentifyDeviceActivityStep
    {
        Initiate,
        NetworkHandling,
        DatabaseHandling,
        UnknownDevice,
        MoreDrivesFound,
        DuplicateNodeWarning,
        ResetAddresses,
        UserFeedback
    }

    /// <summary>
    /// Steps of the initialize and finalize communication activities.
    /// </summary>
    public enum InitializeFinalizeCommunicationActivityStep
    {
        Initialize,
        InitializeDevice,
        CommunicationInitializationFailure,
        STEP_AC_FINALIZE,
        CommunicationFinalizationFailure
    }

    /// <summary>
    /// Steps of the wait-for-device activities.
    /// </summary>
    public enum WaitForDeviceActionActivityStep
    {
        ExtractNetworkNode,
        WaitForDeviceReady,
        WaitForDeviceToRead,
        WaitForDeviceToStart,
        DoneAndWaitForDeviceLeave
    }

    public enum IdenticalDeviceComparisonActivityStep
    {
        STEP_IDENTIFY_DEVICE,
        STEP_COMPARE_DEVICES
    }

    public enum LogDevicePropertiesActivityStep
    {
        Initialize
    }

    public enum AccessLevelActivityStep
    {
        SetAccessLevel,
        ResetAccessLevel
    }

    public enum CheckIfDevicePresentActivityStep
    {
        STEP_READ_DC
    }

    public enum ResetShortAddressActivityStep
    {
        ResetAddress
    }
}
