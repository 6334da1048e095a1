using System;
using Xunit;

namespace Tests.FeatureTunableWhiteTests
{
    public class TunableWhiteTests
    {
        [Theory]
        [InlineData(1, "CodeMap.qu(0)")]
        [InlineData(2, "CodeMap.qu(9)")]
        public void BothViewModelVersionsEndAtAHiddenNumber(int version, string lookup)
        {
            var plugin = new global::FeatureTunableWhite.FeatureTunableWhite();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(version));

            Assert.Equal(lookup, error.Message);
        }
    }
}
