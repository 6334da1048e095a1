using System;
using Xunit;

namespace Tests.FeatureFccRedTests
{
    public class FccRedTests
    {
        [Fact]
        public void TheFccRedViewModelEndsAtTheHiddenParameterMask()
        {
            var plugin = new global::FeatureFccRed.FeatureFccRed();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("IndexResolver.md(14)", error.Message);
        }
    }
}
