using FeatureGenerics.DataHandler;
using FeatureZenmetix;
using Xunit;

namespace Tests.FeatureZenmetixTests
{
    public class ZenmetixTests
    {
        [Fact]
        public void SavedSettingsLoadBack()
        {
            var plugin = new global::FeatureZenmetix.FeatureZenmetix();
            var viewModel = (ZenmetixViewModelData)plugin.GetViewModel(2);
            viewModel.FeatureEnabled = true;
            viewModel.ActiveDimLevel.Value = 200;
            viewModel.EnableOutputOff.Value = true;
            var handler = (IFileDataHandler)plugin.GetDataHandler(viewModel);

            var loaded = (ZenmetixViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);

            Assert.True(loaded.FeatureEnabled);
            Assert.Equal(200, loaded.ActiveDimLevel.Value);
            Assert.True(loaded.EnableOutputOff.Value);
        }

        [Fact]
        public void SettingsOfAModelWithoutAnEnabledFlagLoadBack()
        {
            var plugin = new global::FeatureZenmetix.FeatureZenmetix();
            var viewModel = (ZenmetixViewModelData)plugin.GetViewModel(2);
            viewModel.HasEnabled = false;
            viewModel.ActiveDimLevel.Value = 200;
            var handler = (IFileDataHandler)plugin.GetDataHandler(viewModel);

            var loaded = (ZenmetixViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);

            Assert.NotNull(loaded);
            Assert.Equal(200, loaded.ActiveDimLevel.Value);
        }
    }
}
