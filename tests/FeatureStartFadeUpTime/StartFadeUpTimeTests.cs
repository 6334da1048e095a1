using System;
using Xunit;

namespace Tests.FeatureStartFadeUpTimeTests
{
    public class StartFadeUpTimeTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenMaskOfTheFadeTime()
        {
            var plugin = new global::FeatureStartFadeUpTime.FeatureStartFadeUpTime();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantProvider.kz(3)", error.Message);
        }
    }
}
