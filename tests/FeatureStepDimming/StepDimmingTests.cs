using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureStepDimming;
using Xunit;

namespace Tests.FeatureStepDimmingTests
{
    [Collection("CommunicationManager")]
    public class StepDimmingTests
    {
        [Fact]
        public void DeviceLimitsApplyAndTheSettingsAreSavedAndLoaded()
        {
            var plugin = new global::FeatureStepDimming.FeatureStepDimming();
            var model = (StepDimmingViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { BiMinDimLevel = 10, BiMaxDimLevel = 50, StepDimmingHasEnabled = true }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            Assert.Equal(10, model.BiLevelActiveDimLevel.Value);
            model.FeatureEnabled = true;
            model.BiLevelActiveDimLevel.Value = 30;
            model.Mode.Value = 2;

            FeatureData saved = handler.GetFeatureData(true);
            model.BiLevelActiveDimLevel.Value = 60;
            var loaded = (StepDimmingViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.True(loaded.FeatureEnabled);
            Assert.Equal(30, loaded.BiLevelActiveDimLevel.Value);
            Assert.Equal(2, loaded.Mode.Value);
            Assert.Equal(50, model.BiLevelActiveDimLevel.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureStepDimming.FeatureStepDimming();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript(StepDimming.ScriptId, CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("RowIndex.lq(4)", error.Message);
        }
    }
}
