using System;
using CommLayer;
using FeatureBurnIn;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureBurnInTests
{
    [Collection("CommunicationManager")]
    public class BurnInTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedAndALevelBelowTheModuleMinimumIsRaised()
        {
            var plugin = new global::FeatureBurnIn.FeatureBurnIn();
            var model = (BurnInViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.FeatureEnabled = true;
            model.DefaultLevel.Value = false;
            model.BurnInLevel.Value = 240;
            model.BurnInTime.Value = 3600;

            FeatureData saved = handler.GetFeatureData(true);
            model.BurnInLevel.Value = 100;
            var loaded = (BurnInViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.True(loaded.FeatureEnabled);
            Assert.False(loaded.DefaultLevel.Value);
            Assert.Equal(240, loaded.BurnInLevel.Value);
            Assert.Equal(3600, loaded.BurnInTime.Value);
            Assert.Equal(229, model.BurnInLevel.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureBurnIn.FeatureBurnIn();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript(null, CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantTable.mo(9)", error.Message);
        }
    }
}
