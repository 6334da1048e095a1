using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureLpt;
using Xunit;

namespace Tests.FeatureLptTests
{
    [Collection("CommunicationManager")]
    public class LptTests
    {
        [Fact]
        public void OfferedTestsComeFromTheMaskAndTheChosenTestIsSavedAndLoaded()
        {
            var plugin = new global::FeatureLpt.FeatureLpt();
            var model = (LptViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { LptTestIdMask = new List<byte> { 0x06, 0, 0, 0 } }, model);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            Assert.Equal(new byte[] { 1, 2 }, model.AvailableTestId);
            Assert.Equal(1, model.TestId.Value);

            model.TestId.Value = 2;
            FeatureData saved = handler.GetFeatureData(true);
            model.TestId.Value = 5;
            var loaded = (LptViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.Equal(2, loaded.TestId.Value);
            Assert.True(loaded.IsValid);
            // A test the device does not offer is replaced by the first it offers.
            Assert.Equal(1, model.TestId.Value);
        }

        [Fact]
        public void AMaskShorterThanTheTestIdRangeOffersTheTestsOfItsBits()
        {
            var plugin = new global::FeatureLpt.FeatureLpt();
            var model = (LptViewModel)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties { LptTestIdMask = new List<byte> { 0x06, 0x01 } }, model);

            Assert.Equal(new byte[] { 1, 2, 8 }, model.AvailableTestId);
            Assert.Equal(1, model.TestId.Value);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var plugin = new global::FeatureLpt.FeatureLpt();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("LptScript.LptScriptV1", CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantTable.ll(4)", error.Message);
        }
    }
}
