namespace ActivitiesInterface
{
    /// <summary>
    /// Why a step failed; a step sets it on its content before it finishes as unsuccessful.
    /// Numbered from 1 so that the default (0) means no failure was recorded.
    /// </summary>
    public enum ExitCode
    {
        // General
        Failure = 1,
        GenericError,
        UnexpectedException,
        ReInitiateCommunication,
        FailedInInitializeStep,

        // Device identification
        AnalysisFailed,
        DatabaseError,
        DeviceNotSupported,
        DevicesUnknown,
        NoDevicesFound,
        NoWriteProtectionError,
        MultipleUnitDrivesFound,
        ErrorCascadeDuplicateNode,
        Status_DeviceReadError,
        InitializeDevice_MemoryBank_Key_is_not_supported,
        EC_DeviceIdentification_NoDevicePresent,
        EC_FlashBrightness_Failed,
        EC_FlashBrightness_NoDeviceFound,
        EC_Lights_NotMatchingDevices,

        // Files and features
        VSERR_DUPLICATES_FOUND,
        VSERR_FILE_NOT_EXIST_ERROR,
        VSERR_FILE_OPEN_ERROR,
        VSERR_INVALID_PARAMETER,
        VSERR_UNSUPPORTED_FEATURE,
        FeatureCompletenessValidationMissingFeature,
        FeaturesHandler_Activity_ConvertFeatureDataActivity_Configuration_Fail,
        FeaturesHandler_Activity_ConvertFeatureDataFailed,
        FeaturesHandler_Activity_convertFeatureDataFileToFeatureInfoFeatureTaskTuningFailed,
        FeaturesHandler_Activity_onFeatureValidationNok,

        // Security
        HandleWelvilorActivity_OemWriteProtection_Is_Not_Initialized,
        HandleWelvilorActivity_WELVILOR_Status_Is_Not_Configured,
        HandleWelvilorActivity_WelvilorFeature_Not_In_Device_Features
    }
}
