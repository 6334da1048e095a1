using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureAPL;
using Xunit;

namespace Tests.FeatureAPLTests
{
    public class AplTests
    {
        [Fact]
        public void DevicePowerLimitsAreTakenOverAndReadingEndsAtTheHiddenBank()
        {
            var plugin = new global::FeatureAPL.FeatureAPL();
            var model = (APLViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript("Configure", CommunicationManager.Instance);

            plugin.InitializeViewModel(new DeviceProperties { APLMinPower = 500, APLMaxPower = 4000, APLDefaultValue = 2500 }, model);

            Assert.Equal(4000, model.APLValue.Max);
            Assert.Equal(2500, model.APLValue.Value);
            Assert.StartsWith("ConstantTable.le(", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }
    }
}
