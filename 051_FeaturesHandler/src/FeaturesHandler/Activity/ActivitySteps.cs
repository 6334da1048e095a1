namespace FeaturesHandler.Activity
{
    public enum OpenFileActivityStep
    {
        LoadFeatureFile,
        getUserInput2,
        ProcessFile
    }

    public enum LoadProjectFileActivityStep
    {
        ExtractFileData,
        OpenProjectFile
    }

    public enum ConvertFeatureDataActivityStep
    {
        ConvertFeatureDataActivityStep1
    }

    public enum CreateAocFeatureActivityStep
    {
        CreateFeatureData,
        FeatureAlreadyExistInWriteDevice
    }

    public enum CreateMinDimLevel1To10VFeatureActivityStep
    {
        ReadSettingsFromDevice,
        ValidateSettings
    }

    public enum CreateMinDimLevel1To10VFeatureActivityErrorCode
    {
        WriteDeviceHasNOLongerMinDimLevel1To10Voltage,
        WriteDeviceMissesFeature,
        FailedToSetMinDimLevel1To10Voltage
    }

    public enum FeatureCompletenessValidationStep
    {
        InitializeData,
        FeatureVerification
    }

    public enum InitializeFeaturesToWriteStep
    {
        Init,
        Error
    }

    public enum ReadAocValueActivityStep
    {
        Initiating,
        ReadAocValue,
        ReadAocValueDone
    }

    public enum ReadMinDimLevel1To10VActivityStep
    {
        Ready,
        SuccessfulReadMinDimLevel1To10V,
        Failure
    }

    public enum CheckIfDeviceMatchesFileActivityStep
    {
        CompareDevice
    }

    /// <summary>
    /// The step of the read, write and verify feature data activities.
    /// </summary>
    public enum FeatureDataActivityStep
    {
        HandleFeatures
    }

    public enum SetFeatureWriteFlagsActivityStep
    {
        SetWriteFlags
    }

    /// <summary>
    /// Codes the quick read activities show instead of a text.
    /// </summary>
    public enum GenericStrings
    {
        FeatureNotFound = 1,
        DatabaseConnectionFailed,
        ReadAocValueFailed
    }
}

namespace File_Handler
{
    /// <summary>
    /// Codes the 1-10 V read activity shows instead of a text.
    /// </summary>
    public enum MessageNumber
    {
        CouldNotReadMinDimLevel1To10VConfiguration = 1
    }
}
