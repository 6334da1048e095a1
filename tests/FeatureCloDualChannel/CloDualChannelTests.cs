using System;
using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureCloDualChannel;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureCloDualChannelTests
{
    [Collection("CommunicationManager")]
    public class CloDualChannelTests
    {
        [Fact]
        public void TheEnabledFlagIsWrittenAndReadBackButTheScheduleSizeIsUnknown()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureCloDualChannel.FeatureCloDualChannel();
            var model = (CloDualChannelViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("V1", manager);
            model.FeatureEnabled = true;

            handler.WriteEnabled();
            Assert.True(done.TryTake(out _, 5000));
            handler.TempModel = (CloDualChannelViewModelData)model.Clone();
            handler.TempModel.FeatureEnabled = false;
            handler.ReadEnabled();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "02:55", "04:01", "02:FF" }, bus.Writes);
            Assert.True(handler.TempModel.FeatureEnabled);
            Assert.Equal("FeatureCloScript.NUMBER_SUB_CHANNELS", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }
    }
}
