using DeviceLayerInterface;
using FeatureMultiConfigMode;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureMultiConfigModeTests
{
    [Collection("CommunicationManager")]
    public class MultiConfigModeTests
    {
        [Fact]
        public void ModeIsWrittenAndModeAndSupportedCombinationsAreReadBack()
        {
            var bus = new MemoryBankBus();
            bus.Banks[0x4F00] = new byte[256];
            bus.Banks[0x4F00][0x15] = 0x05;
            bus.Banks[0x4F00][0x16] = 0x01;
            var plugin = new global::FeatureMultiConfigMode.FeatureMultiConfigMode();
            var model = (MultiConfigModeViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("bb.ky(28741)", m));
            model.ConfigurationMode.Value = 3;

            dali.Write();
            handler.TempModel = (MultiConfigModeViewModelData)model.Clone();
            dali.Read(2);

            var temp = (MultiConfigModeViewModelData)handler.TempModel;
            Assert.Equal(3, bus.Banks[0xA100][4]);
            Assert.Equal(3, temp.ConfigurationMode.Value);
            Assert.Equal(new byte[] { 1, 0, 1, 0, 1 }, new[] { temp.OneOf207.Value, temp.TwoOf207.Value, temp.ThreeOf207.Value, temp.OneOf209RGBWAFPlusXY.Value, temp.OneOf207PlusOneOf209TC.Value });
        }

        [Fact]
        public void WithoutADefaultTheModeIsTheFirstCombinationTheDeviceSupports()
        {
            var plugin = new global::FeatureMultiConfigMode.FeatureMultiConfigMode();
            var model = (MultiConfigModeViewModelData)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties { TwoOf209TC = 1, OneOf209RGBWAF = 1 }, model);

            Assert.Equal(5, model.ConfigurationMode.Value);
        }
    }
}
