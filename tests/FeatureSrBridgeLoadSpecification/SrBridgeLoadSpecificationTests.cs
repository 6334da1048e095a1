using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureSrBridgeLoadSpecification;
using SrBridgeLoadSpecification.Interfaces;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureSrBridgeLoadSpecificationTests
{
    [Collection("CommunicationManager")]
    public class SrBridgeLoadSpecificationTests
    {
        [Fact]
        public void DeviceLimitsApplyAndTheSettingsAreSavedAndLoaded()
        {
            var plugin = new global::FeatureSrBridgeLoadSpecification.FeatureSrBridgeLoadSpecification();
            var model = (SrBridgeLoadSpecificationViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { SrbMaxPowerLimit = 400, SrbEnabledFeatures = true, MinLampDetectionDimLevelEnabled = true }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.PowerLimit.Value = 300;
            // Nothing gives the dim level a limit, and a parameter's default maximum is 0.
            model.MinimumLampDetectionDimLevel.Max = 100;
            model.MinimumLampDetectionDimLevel.Value = 20;
            model.Validate();

            FeatureData saved = handler.GetFeatureData(true);
            model.PowerLimit.Value = 500;
            var loaded = (SrBridgeLoadSpecificationViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.Equal(400, model.PowerLimit.Max);
            Assert.True(loaded.LFITEnabled && loaded.MinimumLampDetectionDimLevelEnabled);
            Assert.Equal(300, loaded.PowerLimit.Value);
            Assert.Equal(20, loaded.MinimumLampDetectionDimLevel.Value);
            Assert.False(model.IsValid);
        }

        [Fact]
        public void ThePowerLimitIsWrittenHighByteFirstBeforeTheDimLevel()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureSrBridgeLoadSpecification.FeatureSrBridgeLoadSpecification();
            var model = (SrBridgeLoadSpecificationViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript(SrBridgeLoadSpecificationScriptsId.SbcnmReadConfigProvisioningDetails, manager);
            model.PowerLimit.Value = 300;
            model.MinimumLampDetectionDimLevel.Value = 20;

            handler.WriteConfiguration();

            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            Assert.Equal(new[] { "02:55", "04:01-2C-14", "02:FF" }, bus.Writes);
        }

        [Fact]
        public void ReadingTheEnableFlagsOfTheSecondVersionEndsAtTheirUnnumberedAddress()
        {
            var plugin = new global::FeatureSrBridgeLoadSpecification.FeatureSrBridgeLoadSpecification();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(2));
            handler.Script = plugin.GetScript(SrBridgeLoadSpecificationScriptsId.SprApply, CommunicationManager.Instance);

            var error = Assert.Throws<System.NotSupportedException>(() => handler.ReadEnabled());

            Assert.Equal("LoadSpecificationAltScript.EnabledAddress", error.Message);
        }
    }
}
