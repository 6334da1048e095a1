using System;
using Xunit;

namespace Tests.FeatureOccupancyDaylightTests
{
    public class OccupancyDaylightTests
    {
        [Fact]
        public void ValidatingTheSettingsEndsAtTheHiddenProlongLimit()
        {
            var plugin = new global::FeatureOccupancyDaylight.FeatureOccupancyDaylight();
            var viewModel = plugin.GetViewModel(2);
            plugin.InitializeViewModel(null, viewModel);

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetDataHandler(viewModel));

            Assert.Equal("ConstantProvider.nq(4)", error.Message);
        }
    }
}
