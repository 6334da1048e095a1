using System;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureMinDimLevel;
using Utility;
using Xunit;

namespace Tests.FeatureMinDimLevelTests
{
    [Collection("CommunicationManager")]
    public class MinDimLevelTests
    {
        [Fact]
        public void LevelIsSavedAndLoadedAndAReadPhysicalMinimumBecomesTheLowerBound()
        {
            var plugin = new global::FeatureMinDimLevel.FeatureMinDimLevel();
            var model = (MinDimLevelViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceLayerInterface.DeviceProperties(), model);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript("ReadMinDimLevel", CommunicationManager.Instance);
            model.MinDimLevelValue.Value = 30;

            FeatureData saved = ((IFileDataHandler)handler).GetFeatureData(true);
            model.MinDimLevelValue.Value = 5;
            var loaded = (MinDimLevelViewModelData)((IFileDataHandler)handler).SetFeatureData(saved, true, true);
            handler.TempModel = loaded;
            ((FeatureScript)handler.Script).GetData(FeatureSet.MinDimLevel.PhysicalMinDimLevel).Rows[0][0] = 12;
            handler.HandleFeatureDataReceived(FeatureSet.MinDimLevel.PhysicalMinDimLevel);

            Assert.Equal(30, loaded.MinDimLevelValue.Value);
            Assert.Equal(12, loaded.MinDimLevelValue.Min);
            Assert.Equal(5, model.MinDimLevelValue.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheUnnumberedMemoryBank()
        {
            var plugin = new global::FeatureMinDimLevel.FeatureMinDimLevel();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("ReadMinDimLevel", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("MinDimLevelMemoryMap.Bank", error.Message);
        }
    }
}
