using CommLayer;
using FeatureAlo;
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
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureAlo.FeatureAlo();
            var model = (AloViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript(FeatureAloScript.WRITE_SCRIPT_ID, m));
            model.AloValue.Value = 40;

            dali.Write();
            handler.TempModel = (AloViewModelData)model.Clone();
            dali.Read();

            // Unlock, enabled flag and level from address 4, lock.
            Assert.Equal(new[] { "02:55", "04:01-28", "02:FF" }, bus.Writes);
            Assert.Equal(40, ((AloViewModelData)handler.TempModel).AloValue.Value);
        }

        [Fact]
        public void APwmCurrentAboveTheLastUsedPointGivesThatPointsWidth()
        {
            var plugin = new global::FeatureAlo.FeatureAlo();
            var model = (AloViewModel)plugin.GetViewModel(1);
            var properties = new DeviceLayerInterface.DeviceProperties
            {
                AocPwmNumberOfPoints = 3,
                AocPwmCurrentPoint1 = 100, AocPwmPulseWidthPoint1 = 1000,
                AocPwmCurrentPoint2 = 200, AocPwmPulseWidthPoint2 = 2000,
                AocPwmCurrentPoint3 = 300, AocPwmPulseWidthPoint3 = 3000,
                AocPwmCurrentPoint4 = 400, AocPwmPulseWidthPoint4 = 4000,
            };
            plugin.InitializeViewModel(properties, model);
            model.AocEnabled = true;
            model.AocValue = 350;

            Assert.Equal(3000, AloUtility.CalculatePwmWidthValue(model));
        }

        [Fact]
        public void PwmControlReadStoresWidthPeriodAndEnabledFromTheirTables()
        {
            var plugin = new global::FeatureAlo.FeatureAlo();
            var model = (AloViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(FeatureAloScript.CLEANUP_SCRIPT_ID, CommunicationManager.Instance);
            handler.TempModel = (AloViewModelData)model.Clone();
            handler.Script.FeatureData[FeatureSet.Alo.PwmPeriod].Rows.Add(500);
            handler.Script.FeatureData[FeatureSet.Alo.PwmPulseWidth].Rows.Add(120);
            handler.Script.FeatureData[FeatureSet.Alo.PwmEnabled].Rows.Add(true);

            handler.HandleFeatureDataReceived(FeatureSet.Alo.PwmCtrl);

            var read = (AloViewModelData)handler.TempModel;
            Assert.Equal((120, 500, true), (read.PwmWidth, read.PwmPeriod, read.PwmEnabled));
        }
    }
}
