using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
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
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureSrBridgeLoadSpecification.FeatureSrBridgeLoadSpecification();
            var model = (SrBridgeLoadSpecificationViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript(SrBridgeLoadSpecificationScriptsId.SbcnmReadConfigProvisioningDetails, m));
            model.PowerLimit.Value = 300;
            model.MinimumLampDetectionDimLevel.Value = 20;

            dali.Write();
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
