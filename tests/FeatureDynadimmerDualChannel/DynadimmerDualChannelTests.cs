using System;
using FeatureGenerics.Interfaces;
using Xunit;

namespace Tests.FeatureDynadimmerDualChannelTests
{
    public class DynadimmerDualChannelTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenMaskOfTheMidnightLine()
        {
            IFeaturePlugin plugin = new global::FeatureDynadimmerDualChannel.FeatureDynadimmerDualChannel();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("RandomSource.GetValue(93)", error.Message);
        }
    }
}
