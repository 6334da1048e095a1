using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureDtlLock;
using FeatureGenerics.DataHandler;
using Utility;
using Xunit;

namespace Tests.FeatureDtlLockTests
{
    [Collection("CommunicationManager")]
    public class DtlLockTests
    {
        [Fact]
        public void OnlyDeviceValueOneEnablesTheLockWhichIsSavedAndLoaded()
        {
            var plugin = new global::FeatureDtlLock.FeatureDtlLock();
            var model = (DtlLockViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);

            plugin.InitializeViewModel(new DeviceProperties { EnableDtlLock = 2 }, model);
            Assert.False(model.FeatureEnabled);
            plugin.InitializeViewModel(new DeviceProperties { EnableDtlLock = 1 }, model);
            FeatureData saved = handler.GetFeatureData(true);
            plugin.InitializeViewModel(new DeviceProperties(), model);
            var loaded = (DtlLockViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.False(model.FeatureEnabled);
            Assert.True(loaded.FeatureEnabled);
            Assert.True(loaded.EnableDtlLockValue.Value);
        }

        [Fact]
        public void DataSavedWithoutTheLockItemLoadsWithTheCurrentValue()
        {
            var plugin = new global::FeatureDtlLock.FeatureDtlLock();
            var model = (DtlLockViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            plugin.InitializeViewModel(new DeviceProperties { EnableDtlLock = 1 }, model);

            var loaded = (DtlLockViewModelData)handler.SetFeatureData(handler.GetFeatureData(false), true, true);

            Assert.True(loaded.FeatureEnabled);
        }

        [Fact]
        public void ReadingTheLockEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureDtlLock.FeatureDtlLock();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript(FeatureSet.DtlLock.Script, CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("BoolFlags.lj(4)", error.Message);
        }
    }
}
