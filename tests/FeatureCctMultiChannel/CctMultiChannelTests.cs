using FeatureCctMultiChannel;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureCctMultiChannelTests
{
    public class CctMultiChannelTests
    {
        [Fact]
        public void CurvesLoadBackAndTooMuchWarmPlusColdIsFlagged()
        {
            var plugin = new global::FeatureCctMultiChannel.FeatureCctMultiChannel();
            var viewModel = (CctMultiChannelViewModelData)plugin.GetViewModel(2);
            viewModel.CctCurves.Parameters[0].CctCurveValueParameter.Value = 3000;
            var handler = (IFileDataHandler)plugin.GetDataHandler(viewModel);

            var loaded = (CctMultiChannelViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);
            loaded.CctCurves.Parameters[0].ColdPercentageParameter.Value = 50;
            loaded.Validate();

            Assert.Equal(3000, loaded.CctCurves.Parameters[0].CctCurveValueParameter.Value);
            Assert.False(loaded.CctCurves.Parameters[0].IsValid);
            Assert.True(loaded.CctCurves.Parameters[1].IsValid);
        }
    }
}
