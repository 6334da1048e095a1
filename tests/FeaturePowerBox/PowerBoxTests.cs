using System.Collections.Concurrent;
using System.Text;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeaturePowerBox;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeaturePowerBoxTests
{
    [Collection("CommunicationManager")]
    public class PowerBoxTests
    {
        [Fact]
        public void DeviceInfoIsReadFromItsBankIntoTheTemporaryModel()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            var bank = new byte[256];
            Encoding.ASCII.GetBytes("V1.2.3").CopyTo(bank, 0x39);
            bus.Banks[0x5400] = bank;
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeaturePowerBox.FeaturePowerBox();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.ReadNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.TempModel = (PowerBoxViewModelData)handler.Model.Clone();
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("PowerBoxScript", manager);

            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            var data = (PowerBoxViewModelData)handler.TempModel;
            // The replies come back on their own threads, so only the last block's value, which
            // adds the row, is certain.
            Assert.Equal("V1.2.3", data.SwVersion.Value);
        }
    }
}
