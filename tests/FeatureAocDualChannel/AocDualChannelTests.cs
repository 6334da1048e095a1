using FeatureAocDualChannel;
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
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureAocDualChannel.FeatureAocDualChannel();
            var model = (AocDualChannelViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("V1", m));
            model.Currents.Parameters[0].Channel.Value = 700;
            model.Currents.Parameters[1].Channel.Value = 500;

            handler.WriteConfiguration();
            Assert.True(dali.Done.TryTake(out _, 5000));
            handler.TempModel = (AocDualChannelViewModelData)model.Clone();
            ((AocDualChannelViewModelData)handler.TempModel).Currents.Parameters[0].Channel.Value = 150;
            dali.Read();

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
