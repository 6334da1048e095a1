using System;
using Xunit;

namespace Tests.FeatureAmpDimTests
{
    public class AmpDimTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenVoltageLimits()
        {
            var plugin = new global::FeatureAmpDim.FeatureAmpDim();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1, null, null));

            Assert.StartsWith("IndexHelper.mr(", error.Message);
        }
    }
}
