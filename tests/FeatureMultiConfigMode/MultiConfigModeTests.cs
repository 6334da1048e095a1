using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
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
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[0x4F00] = new byte[256];
            bus.Banks[0x4F00][0x15] = 0x05;
            bus.Banks[0x4F00][0x16] = 0x01;
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureMultiConfigMode.FeatureMultiConfigMode();
            var model = (MultiConfigModeViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("bb.ky(28741)", manager);
            model.ConfigurationMode.Value = 3;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (MultiConfigModeViewModelData)model.Clone();
            handler.ReadConfiguration();
            for (int i = 0; i < 2; i++)
            {
                Assert.True(done.TryTake(out var read, 5000) && read.Result);
                handler.HandleFeatureDataReceived(read.FeatureName);
            }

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
