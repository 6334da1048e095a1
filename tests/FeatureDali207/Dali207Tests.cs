using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureDali207;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureDali207Tests
{
    [Collection("CommunicationManager")]
    public class Dali207Tests
    {
        [Fact]
        public void FastFadeTimeAndDimmingCurveAreWrittenAndReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureDali207.FeatureDali207();
            var model = (Dali207ViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("Dali207ScriptV1", manager);
            model.FastFadeTime.Value = 7;
            model.DimmingCurve.Value = 1;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out _, 5000));
            handler.TempModel = (Dali207ViewModelData)model.Clone();
            ((Dali207ViewModelData)handler.TempModel).FastFadeTime.Value = 0;
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(7, ((Dali207ViewModelData)handler.TempModel).FastFadeTime.Value);
            Assert.Equal(1, ((Dali207ViewModelData)handler.TempModel).DimmingCurve.Value);
        }
    }
}
