using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureDynadimmer;
using Xunit;

namespace Tests.FeatureDynadimmerTests
{
    [Collection("CommunicationManager")]
    public class DynadimmerTests
    {
        [Fact]
        public void DynadimmerJobsEndAtHiddenDynadimmerNumbers()
        {
            var dynadim = new global::FeatureDynadimmer.FeatureDynadimmer();
            var led = new FeatureDynadimmerLed();
            var ledHandler = led.GetDataHandler(led.GetViewModel(1, null, null), null);
            ledHandler.Script = led.GetScript("016A03D401010002", CommunicationManager.Instance);

            var init = Assert.Throws<NotSupportedException>(() => dynadim.InitializeViewModel(new DeviceProperties(), dynadim.GetViewModel(1, null, null)));
            var read = Assert.Throws<NotSupportedException>(() => ledHandler.ReadConfiguration());
            var scene = Assert.Throws<NotSupportedException>(() => new DynadimScene(DynadimTwBased.None, DynadimExtendedFadeTime.Two));

            Assert.Equal("ConfigValues.vc(2)", init.Message);
            Assert.Equal("ConfigValues.vc(98)", read.Message);
            Assert.Equal("ConfigValues.vc(7)", scene.Message);
        }

        [Fact]
        public void ScenesFromDifferentSlotsAreNotEqual()
        {
            Assert.False(new DynadimScriptScene(2, 80, 22, 0, 3000, 1).Equals(new DynadimScriptScene(2, 80, 22, 0, 3000, 2)));
        }
    }
}
