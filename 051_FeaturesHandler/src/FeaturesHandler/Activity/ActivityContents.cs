using System.Collections.Generic;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler.FileHandler;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Whether a file holds feature settings or a whole project.
    /// </summary>
    public enum ConfigurationTypes
    {
        FeatureFile,
        ProjectFile
    }

    /// <summary>
    /// What <see cref="OpenFileActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface IOpenFileActivityContent : IActivityContent
    {
        bool FirstTimeOrBatchCanceled { get; set; }

        bool SkipReloadingFile { get; }

        ConfigurationTypes ConfigurationType { get; }

        string FileLocation { get; }

        /// <summary>
        /// Feature ids the workflow cannot write; a file holding one of them is refused.
        /// </summary>
        List<string> UnsupportedFeatures { get; }

        SaveData FeatureConfigFileData { get; set; }

        OemWriteProtection OemWriteProtection { get; set; }
    }

    /// <summary>
    /// What <see cref="LoadProjectFileActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface ILoadProjectFileActivityContent : IActivityContent
    {
        bool SkipReloadingFile { get; }

        ConfigurationTypes ConfigurationType { get; }

        string FileLocation { get; }

        /// <summary>
        /// An encrypted project already held in memory; null or empty when the file is used.
        /// </summary>
        string EncryptedProjectFile { get; }

        ProjectFile ProjectFile { get; set; }
    }

    /// <summary>
    /// What <see cref="ConvertFeatureDataActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface IConvertFeatureDataActivityContent : IActivityContent
    {
        SaveData FeatureConfigFileData { get; }

        IDevice ReadDevice { get; }

        IDevice WriteDevice { get; }

        IDeviceLayer DevLayer { get; }

        bool EcoFactoryLinkEnabled { get; }

        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; }

        List<IFeatureSettings> ConvertedFeatureConfigFileData { get; set; }

        List<IFeatureSettings> UnknownFeatures { get; set; }

        List<IFeatureInfo> UnmappedFeatures { get; set; }

        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
    }

    /// <summary>
    /// What <see cref="FeatureCompletenessValidationActivity"/> reads from the workflow storage.
    /// </summary>
    public interface IFeatureCompletenessValidationActivityContent : IActivityContent
    {
        SaveData FeatureConfigFileData { get; }

        List<IFeatureSettings> ConvertedFeatureConfigFileData { get; }

        List<IFeatureInfo> FeatureInfos { get; }
    }

    /// <summary>
    /// What <see cref="InitializeFeaturesToWriteActivity"/> reads from and writes to the workflow
    /// storage.
    /// </summary>
    public interface IInitializeFeaturesToWriteActivityContent : IActivityContent
    {
        int? AocValueToWrite { get; }

        int? LightLevelToWrite { get; }

        IDevice ReadDevice { get; }

        IDevice WriteDevice { get; }

        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; }

        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; }
    }

    /// <summary>
    /// What <see cref="CreateAocFeatureActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ICreateAocFeatureActivityContent : IActivityContent
    {
        int? AocValueToWrite { get; }

        IDevice ReadDevice { get; }

        IDevice WriteDevice { get; }

        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; }
    }

    /// <summary>
    /// What <see cref="CreateMinDimLevel1To10VFeatureActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ICreateMinDimLevel1To10VFeatureActivityContent : IActivityContent
    {
        int? LightLevelToWrite { get; }

        IDevice ReadDevice { get; }

        IDevice WriteDevice { get; }

        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; }
    }

    /// <summary>
    /// What <see cref="ReadAocValueActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface IReadAocValueActivityContent : IActivityContent
    {
        bool ShouldReadAocValue { get; }

        IDevice ReadDevice { get; }

        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; }

        int ReadAocValue { get; set; }
    }

    /// <summary>
    /// What <see cref="ReadMinDimLevel1To10VActivity"/> reads from and writes to the workflow
    /// storage.
    /// </summary>
    public interface IReadMinDimLevel1To10VActivityContent : IActivityContent
    {
        bool ShouldReadMinDimLevel1To10V { get; }

        IDevice ReadDevice { get; }

        IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; }

        int? ReadLightLevel { get; set; }
    }

    /// <summary>
    /// What the activity that decides the quick reads of a device reads from and writes to the
    /// workflow storage.
    /// </summary>
    public interface IDetermineFeaturesToReadActivityContent : IActivityContent
    {
        IDevice ReadDevice { get; }

        bool ShouldReadAocValue { get; set; }

        bool ShouldReadMinDimLevel1To10V { get; set; }
    }

    /// <summary>
    /// What <see cref="CheckIfDeviceMatchesFileActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ICheckIfDeviceMatchesFileActivityContent : IActivityContent
    {
        SaveData FeatureConfigFileData { get; }

        IDevice ReadDevice { get; }

        /// <summary>
        /// The device's name and 12NC must be those of the file.
        /// </summary>
        bool CheckDeviceModel { get; }

        /// <summary>
        /// Only the device's name must be that of the file.
        /// </summary>
        bool CheckDeviceNameOnly { get; }
    }

    /// <summary>
    /// What the read, write and verify feature data activities read from the workflow storage:
    /// the feature handlers of each device.
    /// </summary>
    public interface IFeatureDataActivityContent : IActivityContent
    {
        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; }
    }

    public interface IReadFeatureDataActivityContent : IFeatureDataActivityContent
    {
    }

    public interface IWriteFeatureDataActivityContent : IFeatureDataActivityContent
    {
    }

    public interface IVerifyFeatureDataActivityContent : IFeatureDataActivityContent
    {
    }

    /// <summary>
    /// What <see cref="SetFeatureWriteFlagsActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ISetFeatureWriteFlagsActivityContent : IActivityContent
    {
        IDevice WriteDevice { get; }

        Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; }
    }
}
