using System;
using Xunit;

namespace Tests.FeatureEolTests
{
    public class EolTests
    {
        [Fact]
        public void TheEolViewModelEndsAtTheHiddenValueMask()
        {
            var plugin = new global::FeatureEol.FeatureEol();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("IntegerLookup.lt(18)", error.Message);
        }
    }
}
