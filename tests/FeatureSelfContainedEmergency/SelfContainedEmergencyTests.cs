using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureSelfContainedEmergency;
using Xunit;

namespace Tests.FeatureSelfContainedEmergencyTests
{
    [Collection("CommunicationManager")]
    public class SelfContainedEmergencyTests
    {
        [Fact]
        public void CapacityTheBatteryTypeDoesNotOfferIsResetAndTheSettingsAreSavedAndLoaded()
        {
            var plugin = new global::FeatureSelfContainedEmergency.FeatureSelfContainedEmergency();
            var model = (SelfContainedEmergencyViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { SelfContainedEmergencyBatteryType = 1, SelfContainedEmergencyBatteryTypeConfigurable = true }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.EmDurationTestInterval.Value = 24;
            model.EmRegion.Value = (byte)Region.NewZealand;
            model.EmSelfTestMode.Value = (byte)SelfTestMode.Visual;
            model.EmBatteryType.Value = (byte)BatteryType.Nimh;
            model.EmBatteryCapacity.Value = (byte)BatteryCapacity.NineHoursForLfp;

            model.ValidateAndCorrect();
            Assert.Equal((byte)BatteryCapacity.EightAh, model.EmBatteryCapacity.Value);
            model.EmBatteryType.Value = (byte)BatteryType.Lfp;
            model.EmBatteryCapacity.Value = (byte)BatteryCapacity.NineHoursForLfp;
            model.Validate();
            FeatureData saved = handler.GetFeatureData(true);
            model.EmRegion.Value = (byte)Region.Australia;
            var loaded = (SelfContainedEmergencyViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.Equal(1, model.BatteryTypeProperty);
            Assert.True(model.BatteryTypeConfigurableProperty);
            Assert.Equal((byte)Region.NewZealand, loaded.EmRegion.Value);
            Assert.Equal((byte)BatteryCapacity.NineHoursForLfp, loaded.EmBatteryCapacity.Value);
            Assert.True(loaded.IsValid);
        }

        [Fact]
        public void TheDefaultDurationTestIntervalLiesInItsRangeAndIsKeptOnAnEdit()
        {
            var model = (SelfContainedEmergencyViewModel)new global::FeatureSelfContainedEmergency.FeatureSelfContainedEmergency().GetViewModel(1);

            model.EmSelfTestMode.Value = (byte)SelfTestMode.Visual;
            model.Validate();

            Assert.Equal(52, model.EmDurationTestInterval.Value);
            Assert.True(model.EmDurationTestInterval.IsValid);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureSelfContainedEmergency.FeatureSelfContainedEmergency();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("ResourceStrings.GetString(8553)", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantTable.mn(7)", error.Message);
        }
    }
}
