using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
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
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureCodedLightRandomize.FeatureCodedLightRandomize();
            var model = plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("CodedLightRandomizeScript", manager);
            model.FeatureEnabled = false;

            handler.WriteEnabled();

            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            Assert.Equal(new[] { "02:55", "08:00", "02:FF" }, bus.Writes);
        }
    }
}
