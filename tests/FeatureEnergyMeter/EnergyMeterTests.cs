using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureEnergyMeter;
using FeatureEnergyMeter.DiiA;
using Utility;
using Xunit;

namespace Tests.FeatureEnergyMeterTests
{
    [Collection("CommunicationManager")]
    public class EnergyMeterTests
    {
        [Fact]
        public void DeviceSettingsReachTheMeterModelAndReadingsEndAtHiddenMemoryBankNumbers()
        {
            var plugin = new global::FeatureEnergyMeter.FeatureEnergyMeter();
            var model = (EnergyMeterViewModel)plugin.GetViewModel(2);
            plugin.InitializeViewModel(new DeviceProperties { AutoResetEnergyConsumedEnabled = true }, model);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript("StringTable.pm(20003)", CommunicationManager.Instance);
            var diiA = new FeatureDiiAEnergyMeter();
            var diiAHandler = diiA.GetDataHandler(diiA.GetViewModel(1, FeatureSet.DiiAActiveEnergy.FeatureId, FeatureSet.DiiAActiveEnergy.ShortName));
            diiAHandler.Script = diiA.GetScript("ActiveEnergyScript", CommunicationManager.Instance);

            var counters = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());
            var active = Assert.Throws<NotSupportedException>(() => diiAHandler.ReadConfiguration());

            Assert.True(model.AutoResetEnergy);
            Assert.True(model.HasActualPowerConsumption);
            Assert.Equal("ConstantLookup.Get(6)", counters.Message);
            Assert.Equal("ConstantLookup.pp(29)", active.Message);
            Assert.Equal(FeatureSet.DiiAActiveEnergy.FeatureId, diiAHandler.Model.FeatureId);
        }
    }
}
