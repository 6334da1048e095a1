using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureCodedMainsReceiver;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureCodedMainsReceiverTests
{
    [Collection("CommunicationManager")]
    public class CodedMainsReceiverTests
    {
        [Fact]
        public void TheControlOutputIsWrittenAndReadBack()
        {
            var plugin = new global::FeatureCodedMainsReceiver.FeatureCodedMainsReceiver();
            var viewModel = (CodedMainsReceiverViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(viewModel);
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.Script = plugin.GetScript("MemoryBankScript", manager);
            viewModel.ControlOutput.Value = 3;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (CodedMainsReceiverViewModelData)viewModel.Clone();
            ((CodedMainsReceiverViewModelData)handler.TempModel).ControlOutput.Value = 0;
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "02:55", "04:03", "02:FF" }, bus.Writes);
            Assert.Equal(3, ((CodedMainsReceiverViewModelData)handler.TempModel).ControlOutput.Value);
        }
    }
}
