using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureTxPower;
using Utility;
using Xunit;

namespace Tests.FeatureTxPowerTests
{
    [Collection("CommunicationManager")]
    public class TxPowerTests
    {
        [Fact]
        public void DeviceLimitsApplyAndANegativePowerIsSavedAndLoaded()
        {
            var plugin = new global::FeatureTxPower.FeatureTxPower();
            var model = (TxPowerViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { TxPowerMinimum = -10, TxPowerMaximum = 8 }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model, FeatureSet.TxPower);
            model.TxPower.Value = -3;
            model.Validate();

            FeatureData saved = handler.GetFeatureData(true);
            model.TxPower.Value = 9;
            var loaded = (TxPowerViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.Equal(-3, loaded.TxPower.Value);
            Assert.True(loaded.IsValid);
            Assert.Equal(8, model.TxPower.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureTxPower.FeatureTxPower();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("TxPowerScript", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantProvider.kz(4)", error.Message);
        }
    }
}
