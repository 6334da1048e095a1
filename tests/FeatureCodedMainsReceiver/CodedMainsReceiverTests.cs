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
            var bus = new MemoryBankBus();
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("MemoryBankScript", m));
            viewModel.ControlOutput.Value = 3;

            dali.Write();
            handler.TempModel = (CodedMainsReceiverViewModelData)viewModel.Clone();
            ((CodedMainsReceiverViewModelData)handler.TempModel).ControlOutput.Value = 0;
            dali.Read();

            Assert.Equal(new[] { "02:55", "04:03", "02:FF" }, bus.Writes);
            Assert.Equal(3, ((CodedMainsReceiverViewModelData)handler.TempModel).ControlOutput.Value);
        }
    }
}
