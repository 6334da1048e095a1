using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureAoc;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureAocTests
{
    public class AocTests
    {
        [Fact]
        public void DeviceLimitsAndTheValueModeAreTakenOverAndTheValueIsSavedAndLoaded()
        {
            var plugin = new global::FeatureAoc.FeatureAoc();
            var model = (AocViewModel)plugin.GetViewModel(1);
            var properties = new DeviceProperties { AocMinCurrent = 200, AocMaxCurrent = 700, AocDefaultMode = AocDefaultMode.VALUE, AocDefaultValue = 350 };

            plugin.InitializeViewModel(properties, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            var loaded = (AocViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);

            Assert.Equal(200, model.AocValue.Min);
            Assert.Equal(700, model.AocValue.Max);
            Assert.Equal(350, loaded.AocValue.Value);
            Assert.Equal(AocViewModelData.AocDefaultMode.AOC_VALUE, model.DefaultMode);
        }

        [Fact]
        public void APwmCurrentAboveTheLastUsedPointGivesThatPointsWidth()
        {
            var plugin = new global::FeatureAoc.FeatureAoc();
            var model = (AocViewModel)plugin.GetViewModel(1);
            var properties = new DeviceProperties
            {
                AocPwmNumberOfPoints = 3,
                AocPwmCurrentPoint1 = 100, AocPwmPulseWidthPoint1 = 1000,
                AocPwmCurrentPoint2 = 200, AocPwmPulseWidthPoint2 = 2000,
                AocPwmCurrentPoint3 = 300, AocPwmPulseWidthPoint3 = 3000,
                AocPwmCurrentPoint4 = 400, AocPwmPulseWidthPoint4 = 4000,
            };
            plugin.InitializeViewModel(properties, model);

            model.AocValue.Value = 350;

            Assert.Equal(3000, AocUtility.CalculatePwmWidthValue(model));
        }

        [Fact]
        public void WithoutADeviceModeTheCurrentStaysReadOnlyWhenInitializedAgain()
        {
            var plugin = new global::FeatureAoc.FeatureAoc();
            var model = (AocViewModel)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties(), model);
            plugin.InitializeViewModel(new DeviceProperties(), model);

            Assert.Equal(AocViewModelData.AocEnablingMode.AOC_READONLY, model.EnablingMode);
        }

        [Fact]
        public void ReadingThePwmScriptEndsAtItsHiddenBank()
        {
            var plugin = new global::FeatureAoc.FeatureAoc();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("StringLookup.oi(34918)", CommunicationManager.Instance);

            Assert.StartsWith("ConstantTable.ol(", Assert.Throws<NotSupportedException>(() => handler.ReadEnabled()).Message);
        }
    }
}
