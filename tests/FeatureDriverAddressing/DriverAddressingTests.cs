using System;
using System.Data;
using CommLayer;
using DeviceLayerInterface;
using FeatureDriverAddressing;
using FeatureGenerics.DataHandler;
using Utility;
using Xunit;

namespace Tests.FeatureDriverAddressingTests
{
    [Collection("CommunicationManager")]
    public class DriverAddressingTests
    {
        [Fact]
        public void AddressingIsSavedAndLoadedAtItsOwnVersionAndConvertedBetweenVersions()
        {
            var plugin = new global::FeatureDriverAddressing.FeatureDriverAddressing();
            var model = (DriverAddressingViewModel)plugin.GetViewModel(2);
            plugin.InitializeViewModel(new DeviceProperties { NrOfDmxPersonalities = 4 }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.Personality.Value = 4;

            FeatureData saved = handler.GetFeatureData(true);
            var loaded = (DriverAddressingViewModelData)handler.SetFeatureData(saved, true, true);
            saved.FeatureVersion = 1;
            var refused = handler.SetFeatureData(saved, true, true);

            Assert.True(model.HasPersonality);
            Assert.Equal(4, model.NrOfDmxPersonalities);
            Assert.Equal(4, loaded.Personality.Value);
            // A version 1 file with a personality above 3 cannot be taken over.
            Assert.Null(refused);
        }

        [Fact]
        public void ReadingTheAddressEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureDriverAddressing.FeatureDriverAddressing();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("REGISTERS", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantLookup.me(11)", error.Message);
        }
    }
}
