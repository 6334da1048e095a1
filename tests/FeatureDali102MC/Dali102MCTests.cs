using System;
using Xunit;

namespace Tests.FeatureDali102MCTests
{
    public class Dali102MCTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenEnabledFlag()
        {
            var plugin = new global::FeatureDali102MC.FeatureDali102MC();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConfigValues.oi(1)", error.Message);
        }
    }
}
