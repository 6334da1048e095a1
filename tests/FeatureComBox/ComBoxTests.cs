using System;
using System.Collections.Concurrent;
using System.Text;
using CommLayer;
using CommLayerInterface;
using FeatureComBox;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureComBoxTests
{
    [Collection("CommunicationManager")]
    public class ComBoxTests
    {
        [Fact]
        public void DeviceInformationIsReadIntoTheReadOnlyModel()
        {
            var bus = new MemoryBankBus();
            var bank = new byte[128];
            Encoding.ASCII.GetBytes("CTC-0000001A").CopyTo(bank, 4);
            Encoding.ASCII.GetBytes("SW 2.4").CopyTo(bank, 82);
            bus.Banks[21248] = bank;
            bus.Late.Add(110);
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new FeatureComBoxReadOnly();
            var model = plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("ComBoxDeviceInfoReader", manager);
            handler.ReadNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.TempModel = (ComBoxReadOnlyViewModelData)model.Clone();

            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000));
            handler.HandleFeatureDataReceived(read.FeatureName);

            var temp = (ComBoxReadOnlyViewModelData)handler.TempModel;
            Assert.True(read.Result);
            Assert.Equal("CTC-0000001A", temp.CtcId.Value);
            Assert.StartsWith("SW 2.4\0", temp.SwVersion.Value);
        }

        [Fact]
        public void TheSettingsModelEndsAtTheHiddenParameterMask()
        {
            var error = Assert.Throws<NotSupportedException>(() => new global::FeatureComBox.FeatureComBox().GetViewModel(1));

            Assert.Equal("ColumnIndex.mq(19)", error.Message);
        }
    }
}
