using DeviceLayerInterface;
using FeatureDtlUnlock;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureDtlUnlockTests
{
    [Collection("CommunicationManager")]
    public class DtlUnlockTests
    {
        [Fact]
        public void OnlyEqualTemperatureLimitsShowTheFeatureWithTheDeviceValues()
        {
            var plugin = new global::FeatureDtlUnlock.FeatureDtlUnlock();
            var model = (DtlUnlockViewModel)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties { MaxStopDim = 5, MaxShutDown = 5, UnlockCommand = 1, LockStatus = 0 }, model);

            Assert.True(model.FeatureEnabled);
            Assert.Equal(((byte)1, (byte)0), (model.UnlockCommandValue.Value, model.LockStatusValue.Value));
            plugin.InitializeViewModel(new DeviceProperties { MaxStopDim = 5, MaxShutDown = 6 }, model);
            Assert.False(model.FeatureEnabled);
        }

        [Fact]
        public void UnlockCommandIsWrittenAndBothValuesAreReadBack()
        {
            var device = new MemoryBankBus { WritesWithBank = true };
            var plugin = new global::FeatureDtlUnlock.FeatureDtlUnlock();
            var model = (DtlUnlockViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, device, m => plugin.GetScript("ResourceStrings.GetString(17626)", m));
            model.UnlockCommandValue.Value = 1;

            dali.Write();
            device.Banks[0x8700][5] = 3;
            handler.TempModel = (DtlUnlockViewModelData)model.Clone();
            dali.Read();

            Assert.Equal(new[] { "8700/02:55", "8700/04:01", "8700/02:FF" }, device.Writes);
            var temp = (DtlUnlockViewModelData)handler.TempModel;
            Assert.Equal(((byte)1, (byte)1), (temp.UnlockCommandValue.Value, temp.LockStatusValue.Value));
            Assert.True(model.IsUnlockStatusAvailable);
        }
    }
}
