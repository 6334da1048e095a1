using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureSrBridgeRelaySwitchedOutput;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureSrBridgeRelaySwitchedOutputTests
{
    [Collection("CommunicationManager")]
    public class SrBridgeRelaySwitchedOutputTests
    {
        [Fact]
        public void TheRelayBehaviourIsWrittenAndReadBack()
        {
            var plugin = new global::FeatureSrBridgeRelaySwitchedOutput.FeatureSrBridgeRelaySwitchedOutput();
            var viewModel = (SrBridgeRelaySwitchedOutputViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(viewModel);
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.Script = plugin.GetScript("FeatureSrBridgeRelaySwitchedOutputScript", manager);
            viewModel.RelayBehavior.Value = 3;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (SrBridgeRelaySwitchedOutputViewModelData)viewModel.Clone();
            ((SrBridgeRelaySwitchedOutputViewModelData)handler.TempModel).RelayBehavior.Value = 0;
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "02:55", "04:03", "02:FF" }, bus.Writes);
            Assert.Equal(3, ((SrBridgeRelaySwitchedOutputViewModelData)handler.TempModel).RelayBehavior.Value);
        }
    }
}
