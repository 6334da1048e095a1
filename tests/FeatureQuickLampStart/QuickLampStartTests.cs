using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureQuickLampStart;
using Tests.FeatureGenerics;
using Xunit;

namespace Tests.FeatureQuickLampStart
{
    [Collection("CommunicationManager")]
    public class QuickLampStartTests
    {
        [Fact]
        public void EnablingSendsTheInvertedCommandParameterAndANonZeroByteReadsAsEnabled()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[0xC903] = new byte[256];
            bus.Banks[0xC903][0x0A] = 0x01;
            manager.InitProtocol(CommType.DALI, bus);
            var node = manager.GetNetworkLayout(CommType.DALI).Root;
            var plugin = new global::FeatureQuickLampStart.FeatureQuickLampStart();
            var model = (QuickLampStartViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = node;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("e1f6b30315f97b22d6ba701784340734", manager);
            model.FeatureEnabled = true;

            handler.WriteEnabled();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (QuickLampStartViewModelData)model.Clone();
            handler.TempModel.FeatureEnabled = false;
            handler.ReadEnabled();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.StartsWith("0B:00-65-", bus.Writes[1]);
            Assert.True(handler.TempModel.FeatureEnabled);
        }
    }
}
