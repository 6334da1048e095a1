using System;
using Xunit;

namespace Tests.FeatureCloMultiChannelTests
{
    public class CloMultiChannelTests
    {
        [Fact]
        public void TheViewModelEndsAtTheUnnumberedHighestDimLevel()
        {
            var plugin = new global::FeatureCloMultiChannel.FeatureCloMultiChannel();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(2));

            Assert.Equal("FadeLevels.MaxFade", error.Message);
        }
    }
}
