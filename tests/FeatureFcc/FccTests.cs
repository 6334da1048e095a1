using System;
using CommLayer;
using Xunit;

namespace Tests.FeatureFccTests
{
    [Collection("CommunicationManager")]
    public class FccTests
    {
        [Fact]
        public void TheViewModelAndTheScriptEndAtUnnumberedDefaultsAndOffsets()
        {
            var plugin = new global::FeatureFcc.FeatureFcc();

            var modelError = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));
            var scriptError = Assert.Throws<NotSupportedException>(() => plugin.GetScript("LightDeviceConfiguration", CommunicationManager.Instance));

            Assert.Equal("LightDeviceConfiguration.ZigBeeDefaultChannel", modelError.Message);
            Assert.Equal("MemoryOffsets.FccEnableFlag", scriptError.Message);
        }
    }
}
