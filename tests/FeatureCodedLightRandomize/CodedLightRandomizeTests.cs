using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureCodedLightRandomizeTests
{
    [Collection("CommunicationManager")]
    public class CodedLightRandomizeTests
    {
        [Fact]
        public void DisablingWritesZeroToTheRandomByteBetweenUnlockAndLock()
        {
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureCodedLightRandomize.FeatureCodedLightRandomize();
            var model = plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("CodedLightRandomizeScript", m));
            model.FeatureEnabled = false;

            handler.WriteEnabled();

            Assert.True(dali.Done.TryTake(out var written, 5000) && written.Result);
            Assert.Equal(new[] { "02:55", "08:00", "02:FF" }, bus.Writes);
        }
    }
}
