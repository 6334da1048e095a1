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
            var bus = new MemoryBankBus();
            bus.Banks[40448] = new byte[256];
            new byte[] { 10, 50, 20, 80 }.CopyTo(bus.Banks[40448], 5);
            var plugin = new global::FeatureSrBridgeZtvOutput.FeatureSrBridgeZtvOutput();
            var model = (SrBridgeZtvOutputViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("FeatureSrBridgeZtvOutputScript", m));
            model.ZtvCurveSelection.Value = 3;

            dali.Write();
            handler.TempModel = (SrBridgeZtvOutputViewModelData)model.Clone();
            dali.Read();

            var temp = (SrBridgeZtvOutputViewModelData)handler.TempModel;
            Assert.Equal(3, temp.ZtvCurveSelection.Value);
            Assert.Equal(15, temp.UserSpecifiedCurves.Parameters.Count);
            Assert.Equal(new byte[] { 10, 50, 20, 80 }, new[] { temp.UserSpecifiedCurves.Parameters[0].DimLevel.Value, temp.UserSpecifiedCurves.Parameters[0].OutputVoltage.Value, temp.UserSpecifiedCurves.Parameters[1].DimLevel.Value, temp.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value });
        }

        [Fact]
        public void DefaultUserCurvePointsHoldTheirVoltagesInTenthsOfAVolt()
        {
            var model = (SrBridgeZtvOutputViewModel)new global::FeatureSrBridgeZtvOutput.FeatureSrBridgeZtvOutput().GetViewModel(1);

            // The default table's first points are 0.999 V and 9.960 V.
            Assert.Equal(new byte[] { 10, 100 }, new[] { model.UserSpecifiedCurves.Parameters[0].OutputVoltage.Value, model.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value });
        }
    }
}
