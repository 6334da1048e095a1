using System;
using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureQuickLampStart;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureQuickLampStartTests
{
    [Collection("CommunicationManager")]
    public class QuickLampStartTests
    {
        private static FeatureDataHandlerBase Handler(QuickLampStartViewModel model, MemoryBankBus bus, BlockingCollection<FeatureEventArgs> done = null)
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureQuickLampStart.FeatureQuickLampStart();
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.FeatureDataWritten += (s, e) => done?.Add(e);
            handler.Script = plugin.GetScript("e1f6b30315f97b22d6ba701784340734", manager);
            return handler;
        }

        [Fact]
        public void EnablingSendsTheInvertedCommandParameter()
        {
            var bus = new MemoryBankBus();
            var model = (QuickLampStartViewModel)new global::FeatureQuickLampStart.FeatureQuickLampStart().GetViewModel(1);
            var done = new BlockingCollection<FeatureEventArgs>();
            var handler = Handler(model, bus, done);
            model.FeatureEnabled = true;

            handler.WriteEnabled();

            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            Assert.StartsWith("0B:00-65-", bus.Writes[1]);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheUnnumberedConfigurationBank()
        {
            var handler = Handler((QuickLampStartViewModel)new global::FeatureQuickLampStart.FeatureQuickLampStart().GetViewModel(1), new MemoryBankBus());

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadEnabled());

            Assert.Equal("MemoryBanks.Configuration", error.Message);
        }
    }
}
