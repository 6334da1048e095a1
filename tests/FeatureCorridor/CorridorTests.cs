using System;
using Xunit;

namespace Tests.FeatureCorridorTests
{
    public class CorridorTests
    {
        [Fact]
        public void TheViewModelEndsAtItsHiddenLevelLimits()
        {
            var error = Assert.Throws<NotSupportedException>(() => new global::FeatureCorridor.FeatureCorridor().GetViewModel(4));

            Assert.Equal("FeatureVersionLookup.oa(17)", error.Message);
        }
    }
}
