using System;
using Xunit;

namespace Tests.FeatureMinDimLevel1To10VTests
{
    public class MinDimLevel1To10VTests
    {
        [Fact]
        public void TheViewModelEndsAtAHiddenConstant()
        {
            var plugin = new global::FeatureMinDimLevel1To10V.FeatureMinDimLevel1To10V();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1, null, null));

            Assert.Equal("ConstantResolver.Resolve(7)", error.Message);
        }
    }
}
