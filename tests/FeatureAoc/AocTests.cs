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
        public void ReadingThePwmScriptEndsAtItsHiddenBank()
        {
            var plugin = new global::FeatureAoc.FeatureAoc();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("StringLookup.oi(34918)", CommunicationManager.Instance);

            Assert.StartsWith("ConstantTable.ol(", Assert.Throws<NotSupportedException>(() => handler.ReadEnabled()).Message);
        }
    }
}
