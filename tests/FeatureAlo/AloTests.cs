using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureAlo;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.FeatureAloTests
{
    [Collection("CommunicationManager")]
    public class AloTests
    {
        [Fact]
        public void AloLevelIsWrittenToItsBankAndReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var node = manager.GetNetworkLayout(CommType.DALI).Root;
            var plugin = new global::FeatureAlo.FeatureAlo();
            var model = (AloViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = node;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript(FeatureAloScript.WRITE_SCRIPT_ID, manager);
            model.AloValue.Value = 40;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (AloViewModelData)model.Clone();
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            // Unlock, enabled flag and level from address 4, lock.
            Assert.Equal(new[] { "02:55", "04:01-28", "02:FF" }, bus.Writes);
            Assert.Equal(40, ((AloViewModelData)handler.TempModel).AloValue.Value);
        }
    }
}
