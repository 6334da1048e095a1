using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureDwellTime;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureDwellTimeTests
{
    [Collection("CommunicationManager")]
    public class DwellTimeTests
    {
        [Fact]
        public void FlagsWrittenToTheirBanksAreReadBackIntoTheTemporaryModel()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureDwellTime.FeatureDwellTime();
            var model = (DwellTimeViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript(global::FeatureDwellTime.FeatureDwellTime.ScriptId, manager);
            model.Active.Value = true;
            model.Enabled.Value = false;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var w1, 5000) && w1.Result && done.TryTake(out var w2, 5000) && w2.Result);
            handler.TempModel = (DwellTimeViewModelData)model.Clone();
            ((DwellTimeViewModelData)handler.TempModel).Active.Value = false;
            ((DwellTimeViewModelData)handler.TempModel).Enabled.Value = true;
            handler.ReadConfiguration();
            for (int i = 0; i < 2; i++)
            {
                Assert.True(done.TryTake(out var read, 5000) && read.Result);
                handler.HandleFeatureDataReceived(read.FeatureName);
            }

            Assert.Equal(1, bus.Banks[0x9000][4]);
            Assert.Equal(0, bus.Banks[0x9100][4]);
            Assert.True(((DwellTimeViewModelData)handler.TempModel).Active.Value);
            Assert.False(((DwellTimeViewModelData)handler.TempModel).Enabled.Value);
        }

        [Fact]
        public void SavedFlagsAreLoadedIntoACopy()
        {
            var plugin = new global::FeatureDwellTime.FeatureDwellTime();
            var model = (DwellTimeViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.Active.Value = true;

            FeatureData saved = handler.GetFeatureData(true);
            model.Active.Value = false;
            var loaded = (DwellTimeViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.True(loaded.Active.Value);
            Assert.False(model.Active.Value);
        }
    }
}
