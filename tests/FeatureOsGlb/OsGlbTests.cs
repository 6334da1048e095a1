using System;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureOsGlb;
using Xunit;

namespace Tests.FeatureOsGlbTests
{
    [Collection("CommunicationManager")]
    public class OsGlbTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedIntoACopy()
        {
            var plugin = new global::FeatureOsGlb.FeatureOsGlb();
            var model = (OsGlbViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.OccupancySharingEnabled.Value = true;
            model.GroupLightBehavior.Value = 3;
            model.Validate();

            FeatureData saved = handler.GetFeatureData(true);
            model.GroupLightBehavior.Value = 7;
            var loaded = (OsGlbViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.True(loaded.OccupancySharingEnabled.Value);
            Assert.Equal(3, loaded.GroupLightBehavior.Value);
            Assert.Equal(7, model.GroupLightBehavior.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheUnknownMemoryBank()
        {
            var plugin = new global::FeatureOsGlb.FeatureOsGlb();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("StringTable.LookupString(30550)", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("OsGlbScript.MemoryBank", error.Message);
        }
    }
}
