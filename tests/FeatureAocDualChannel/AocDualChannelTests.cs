using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureAocDualChannel;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureAocDualChannelTests
{
    [Collection("CommunicationManager")]
    public class AocDualChannelTests
    {
        [Fact]
        public void ChannelCurrentsAreWrittenAndReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureAocDualChannel.FeatureAocDualChannel();
            var model = (AocDualChannelViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("V1", manager);
            model.Currents.Parameters[0].Channel.Value = 700;
            model.Currents.Parameters[1].Channel.Value = 500;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out _, 5000));
            handler.TempModel = (AocDualChannelViewModelData)model.Clone();
            ((AocDualChannelViewModelData)handler.TempModel).Currents.Parameters[0].Channel.Value = 150;
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "02:55", "05:02-02-BC-01-F4", "02:FF" }, bus.Writes);
            Assert.Equal(700, ((AocDualChannelViewModelData)handler.TempModel).Currents.Parameters[0].Channel.Value);
        }

        [Fact]
        public void ASumAboveItsMaximumMarksTheCurrentsInvalid()
        {
            var model = (AocDualChannelViewModelData)new global::FeatureAocDualChannel.FeatureAocDualChannel().GetViewModel(1);
            model.UnsubscribeEvents();
            model.Currents.Parameters[0].Channel.Value = 1500;
            model.Currents.Parameters[1].Channel.Value = 1500;

            model.Validate();

            Assert.False(model.Currents.IsValid);
        }
    }
}
