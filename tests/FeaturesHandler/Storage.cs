using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler;
using FeaturesHandler.Activity;
using FeaturesHandler.MasterFeatureHandler;
using Utility;
using Xunit;

namespace Tests.FeaturesHandlerTests
{
    /// <summary>
    /// Test double of the workflow storage for the features handler's activities.
    /// </summary>
    internal sealed class Storage : IOpenFileActivityContent, ICheckIfDeviceMatchesFileActivityContent, IReadFeatureDataActivityContent,
        IWriteFeatureDataActivityContent, ISetFeatureWriteFlagsActivityContent, IConvertFeatureDataActivityContent
    {
        public event EventHandler StorageChangedEvent;
        public UserAction UserAction { get; set; }
        public bool EarlierActivityFailed { get; set; }
        public ExitCode LastExitCode { get; set; }
        public Tuple<string, string> StepAndGuiMessage { get; set; }
        public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
        public void SetCurrentStep(string step) { }

        public bool FirstTimeOrBatchCanceled { get; set; } = true;
        public bool SkipReloadingFile { get; set; }
        public ConfigurationTypes ConfigurationType { get; set; }
        public string FileLocation { get; set; }
        public List<string> UnsupportedFeatures { get; } = new List<string>();
        public SaveData FeatureConfigFileData { get; set; }
        public OemWriteProtection OemWriteProtection { get; set; }
        public IDevice ReadDevice { get; set; }
        public IDevice WriteDevice { get; set; }
        public bool CheckDeviceModel { get; set; }
        public bool CheckDeviceNameOnly { get; set; }
        public Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; set; } = new Dictionary<IDevice, LinkedList<IMasterFeatureHandler>>();
        public IDeviceLayer DevLayer { get; set; }
        public bool EcoFactoryLinkEnabled { get; set; }
        public IFeaturesHandlerInitializers FeaturesHandlerInitializers { get; } = new FeaturesHandlerInitializers();
        public List<IFeatureSettings> ConvertedFeatureConfigFileData { get; set; }
        public List<IFeatureSettings> UnknownFeatures { get; set; }
        public List<IFeatureInfo> UnmappedFeatures { get; set; }

        /// <summary>
        /// Runs the activity as the executor does and gives the outcome it reports.
        /// </summary>
        public static IMessagePurpose Run(ActivitiesInterface.Activity activity)
        {
            var done = new BlockingCollection<IMessagePurpose>();
            activity.Done += (s, e) => done.Add(e.Purpose);
            activity.Run();
            Assert.True(done.TryTake(out var purpose, 5000), "no outcome within 5 s");
            return purpose;
        }
    }
}
