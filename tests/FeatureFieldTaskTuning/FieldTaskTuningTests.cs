using System;
using CommLayer;
using FeatureFieldTaskTuning;
using FeatureGenerics.DataHandler;
using Utility;
using Xunit;

namespace Tests.FeatureFieldTaskTuningTests
{
    [Collection("CommunicationManager")]
    public class FieldTaskTuningTests
    {
        private static (FieldTaskTuningViewModel, FeatureDataHandlerBase) Handler()
        {
            var plugin = new global::FeatureFieldTaskTuning.FeatureFieldTaskTuning();
            var model = (FieldTaskTuningViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model, FeatureSet.FieldTaskTuning);
            handler.Script = plugin.GetScript(null, CommunicationManager.Instance);
            return (model, handler);
        }

        [Fact]
        public void TuningValueIsSavedAndLoaded()
        {
            var (model, handler) = Handler();
            model.FieldTaskTuningValue.Value = 23;
            model.Validate();

            FeatureData saved = ((IFileDataHandler)handler).GetFeatureData(true);
            model.FieldTaskTuningValue.Value = 25;
            var loaded = (FieldTaskTuningViewModelData)((IFileDataHandler)handler).SetFeatureData(saved, true, true);

            Assert.Equal(23, loaded.FieldTaskTuningValue.Value);
            Assert.True(loaded.IsValid);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheHiddenMemoryBankNumber()
        {
            var (_, handler) = Handler();

            var error = Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration());

            Assert.Equal("ConstantLookup.ky(6)", error.Message);
        }
    }
}
