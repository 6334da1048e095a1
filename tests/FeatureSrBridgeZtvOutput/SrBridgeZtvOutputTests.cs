using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureSrBridgeZtvOutput;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureSrBridgeZtvOutputTests
{
    [Collection("CommunicationManager")]
    public class SrBridgeZtvOutputTests
    {
        [Fact]
        public void CurveSelectionIsWrittenAndReadBackWithTheUserCurvePoints()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[40448] = new byte[256];
            new byte[] { 10, 50, 20, 80 }.CopyTo(bus.Banks[40448], 5);
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureSrBridgeZtvOutput.FeatureSrBridgeZtvOutput();
            var model = (SrBridgeZtvOutputViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("FeatureSrBridgeZtvOutputScript", manager);
            model.ZtvCurveSelection.Value = 3;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            handler.TempModel = (SrBridgeZtvOutputViewModelData)model.Clone();
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            var temp = (SrBridgeZtvOutputViewModelData)handler.TempModel;
            Assert.Equal(3, temp.ZtvCurveSelection.Value);
            Assert.Equal(15, temp.UserSpecifiedCurves.Parameters.Count);
            Assert.Equal(new byte[] { 10, 50, 20, 80 }, new[] { temp.UserSpecifiedCurves.Parameters[0].DimLevel.Value, temp.UserSpecifiedCurves.Parameters[0].OutputVoltage.Value, temp.UserSpecifiedCurves.Parameters[1].DimLevel.Value, temp.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value });
        }
    }
}
