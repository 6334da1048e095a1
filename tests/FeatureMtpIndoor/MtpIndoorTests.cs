using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureMtpIndoorTests
{
    public class MtpIndoorTests
    {
        [Fact]
        public void TheSavedMtpLiteEnabledFlagLoadsBack()
        {
            var lite = new global::FeatureMtpIndoor.FeatureMtpLite();
            var viewModel = lite.GetViewModel(1, null, null);
            viewModel.FeatureEnabled = true;
            var handler = (IFileDataHandler)lite.GetDataHandler(viewModel, null);

            FeatureData saved = handler.GetFeatureData(true);
            viewModel.FeatureEnabled = false;

            Assert.True(handler.SetFeatureData(saved, true, true).FeatureEnabled);
        }
    }
}
