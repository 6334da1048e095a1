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
            var bus = new MemoryBankBus();
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("FeatureSrBridgeRelaySwitchedOutputScript", m));
            viewModel.RelayBehavior.Value = 3;

            dali.Write();
            handler.TempModel = (SrBridgeRelaySwitchedOutputViewModelData)viewModel.Clone();
            ((SrBridgeRelaySwitchedOutputViewModelData)handler.TempModel).RelayBehavior.Value = 0;
            dali.Read();

            Assert.Equal(new[] { "02:55", "04:03", "02:FF" }, bus.Writes);
            Assert.Equal(3, ((SrBridgeRelaySwitchedOutputViewModelData)handler.TempModel).RelayBehavior.Value);
        }
    }
}
