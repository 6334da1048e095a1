using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureCodedLightTests
{
    public class CodedLightTests
    {
        [Fact]
        public void TheSavedEnabledFlagLoadsBack()
        {
            var plugin = new global::FeatureCodedLight.FeatureCodedLight();
            var viewModel = plugin.GetViewModel(1);
            viewModel.FeatureEnabled = true;
            var handler = (IFileDataHandler)plugin.GetDataHandler(viewModel);

            FeatureData saved = handler.GetFeatureData(true);
            viewModel.FeatureEnabled = false;

            Assert.True(handler.SetFeatureData(saved, true, true).FeatureEnabled);
            Assert.False(handler.SetFeatureData(saved, false, true).FeatureEnabled);
        }
    }
}
