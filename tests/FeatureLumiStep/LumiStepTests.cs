using System;
using DeviceLayerInterface;
using FeatureLumiStep;
using Xunit;

namespace Tests.FeatureLumiStepTests
{
    public class LumiStepTests
    {
        [Fact]
        public void TheLumiStepDataHandlerEndsAtTheDimPeriodTableWhichStandsNowhere()
        {
            var plugin = new global::FeatureLumiStep.FeatureLumiStep();
            var model = (LumiStepViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties(), model, null);

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetDataHandler(model));

            Assert.Equal("LumiStepViewModelDefaults.Configurations", error.Message);
        }
    }
}
