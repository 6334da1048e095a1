using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureLcu2071;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.FeatureLcu2071Tests
{
    [Collection("CommunicationManager")]
    public class Lcu2071Tests
    {
        [Fact]
        public void SceneSettingsAreWrittenAsNibblesAndReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var node = manager.GetNetworkLayout(CommType.DALI).Root;
            var plugin = new global::FeatureLcu2071.FeatureLcu2071();
            var model = (Lcu2071ViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = node;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript(FeatureSet.Lcu2071.Lcu2071Script, manager);
            model.RedSceneSettings.Value = 5;
            model.PurpleSceneSettings.Value = 3;
            model.GreenSceneSettings.Value = 10;
            model.YellowSceneSettings.Value = 12;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (Lcu2071ViewModelData)model.Clone();
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new byte[] { 0x35, 0xCA }, new[] { bus.Banks[0x6446][4], bus.Banks[0x6446][5] });
            var temp = (Lcu2071ViewModelData)handler.TempModel;
            Assert.Equal(new byte[] { 5, 3, 10, 12 }, new[] { temp.RedSceneSettings.Value, temp.PurpleSceneSettings.Value, temp.GreenSceneSettings.Value, temp.YellowSceneSettings.Value });
        }
    }
}
