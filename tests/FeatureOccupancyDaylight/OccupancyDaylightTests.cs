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

        [Fact]
        public void TheDefaultOccupancyModeLiesInItsRange()
        {
            var model = (global::FeatureOccupancyDaylight.OccupancyDaylightViewModelData)new global::FeatureOccupancyDaylight.FeatureOccupancyDaylight().GetViewModel(1);

            model.OccupancyMode.Validate();

            Assert.Equal(2, model.OccupancyMode.Value);
            Assert.True(model.OccupancyMode.IsValid);
        }

        [Fact]
        public void ADeviceModelWithAnotherInfiniteProlongFlagIsNotEqual()
        {
            var plugin = new global::FeatureOccupancyDaylight.FeatureOccupancyDaylight();
            var model = (global::FeatureOccupancyDaylight.OccupancyDaylightViewModelData)plugin.GetViewModel(1);
            var read = (global::FeatureOccupancyDaylight.OccupancyDaylightViewModelData)plugin.GetViewModel(1);
            read.ProlongTimeInfinite = false;

            Assert.False(model.EqualsViewModelFromDevice(read, true, true));
        }
    }
}
